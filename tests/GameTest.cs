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
