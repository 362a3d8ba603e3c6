using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts the game on a data folder of its own.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected void Boot()
        {
            Start.Scenes.Boot(DataFolder);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Click(string name)
        {
            Start.Program.Click(name);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Type(string name, string text)
        {
            Start.Program.Type(name, text);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Select(string name, string option)
        {
            Start.Program.Select(name, option);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        protected static void Touch(string name, string zone, string phase)
        {
            Start.Program.Touch(name, zone, phase);
            Host.Frames(Start.Program.FramesAfterInput);
        }

        /// <summary>A new player's first launch through the profile and language menus.</summary>
        protected void BootAsNewPlayer(string name)
        {
            Boot();
            Type("PlayerNameInput", name);
            Click("SaveProfileButton");
            Click("English");
        }

        protected static string TextOf(string path)
        {
            return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static bool Shown(string path)
        {
            return GameObject.Find(path) != null;
        }

        public void Dispose()
        {
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
