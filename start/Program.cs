using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Plays Unity's part: loads the first scene, runs the frames and reads typed commands from standard input, one a
    /// line, until its end: click NAME, type NAME TEXT, select NAME OPTION, enter NAME ZONE, leave NAME ZONE, put NAME X Y Z,
    /// frames N, look [NAME], screen, log, quit. NAME is an object's name or the label of a button. The data folder is the one that GAME_DATA_DIR names (else ./data).
    /// </summary>
    public static class Program
    {
        /// <summary>Frames run after a click or a typed text, so that what it started can go on.</summary>
        public const int FramesAfterInput = 5;

        public static int Main(string[] args)
        {
            Scenes.Boot(null);
            Host.Frames(FramesAfterInput);
            Console.Write(ScreenText.Render());
            int shownLog = ShowErrors(0);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                string command = parts[0].ToLowerInvariant();
                if (command == "quit" || command == "exit") break;
                try
                {
                    Run(command, parts);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                shownLog = ShowErrors(shownLog);
            }
            PlayerPrefs.Save();
            return 0;
        }

        static void Run(string command, string[] parts)
        {
            switch (command)
            {
                case "click":
                    Click(string.Join(" ", parts.Skip(1)));
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "type":
                    Type(parts[1], parts.Length > 2 ? parts[2] : "");
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "select":
                    Select(parts[1], parts.Length > 2 ? parts[2] : "");
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "enter":
                case "leave":
                    string[] pair = (parts.Length > 2 ? parts[1] + " " + parts[2] : "").Split(' ');
                    Touch(pair[0], pair.Length > 1 ? pair[1] : "", command == "enter" ? "Enter" : "Exit");
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "put":
                    string[] place = (parts.Length > 2 ? parts[1] + " " + parts[2] : "").Split(' ');
                    Put(place[0], new Vector3(float.Parse(place[1], CultureInfo.InvariantCulture), float.Parse(place[2], CultureInfo.InvariantCulture), float.Parse(place[3], CultureInfo.InvariantCulture)));
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Look(place[0]));
                    break;
                case "frames":
                    Host.Frames(int.Parse(parts[1]));
                    break;
                case "look":
                    Console.Write(ScreenText.Look(parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : ""));
                    break;
                case "screen":
                    Console.Write(ScreenText.Render());
                    break;
                case "log":
                    foreach (string l in Host.Log) Console.WriteLine(l);
                    break;
                default:
                    Console.WriteLine("commands: click NAME | type NAME TEXT | select NAME OPTION | enter NAME ZONE | leave NAME ZONE | put NAME X Y Z | frames N | look [NAME] | screen | log | quit");
                    break;
            }
        }

        static int ShowErrors(int from)
        {
            for (int i = from; i < Host.Errors.Count; i++) Console.Error.WriteLine("[game " + Host.Errors[i].Split('\n')[0] + "]");
            return Host.Errors.Count;
        }

        /// <summary>An active button by object name, else by the text of its label.</summary>
        public static Button FindButton(string name)
        {
            var buttons = UnityEngine.Object.FindObjectsOfType<Button>();
            return buttons.FirstOrDefault(b => b.name == name)
                ?? buttons.FirstOrDefault(b => b.GetComponentInChildren<Text>() != null && b.GetComponentInChildren<Text>().text == name);
        }

        /// <summary>Clicks as a touch does: nothing happens on a button that is not interactable.</summary>
        public static void Click(string name)
        {
            Button button = FindButton(name);
            if (button == null) throw new ArgumentException("no active button '" + name + "'");
            if (!button.interactable) { Console.WriteLine("'" + name + "' is not interactable"); return; }
            button.onClick.Invoke();
        }

        /// <summary>Chooses an option of an active dropdown, by its text or its index; the dropdown's event fires.</summary>
        public static void Select(string name, string option)
        {
            Dropdown dropdown = UnityEngine.Object.FindObjectsOfType<Dropdown>().FirstOrDefault(d => d.name == name);
            if (dropdown == null) throw new ArgumentException("no active dropdown '" + name + "'");
            int index = dropdown.options.FindIndex(o => o.text == option);
            dropdown.value = index >= 0 ? index : int.Parse(option);
        }

        /// <summary>Delivers a trigger contact, as the physics engine does when an object enters or leaves a zone: the
        /// colliders of the two objects named (on the object or its children), phase Enter or Exit; an object that
        /// enters also stays for a physics step.</summary>
        public static void Touch(string name, string zone, string phase)
        {
            Collider a = ColliderOf(name), b = ColliderOf(zone);
            Host.Trigger(a, b, phase);
            if (phase == "Enter") Host.Trigger(a, b, "Stay");
        }

        /// <summary>Moves an active object to a place in the world, as when something has carried it there.</summary>
        public static void Put(string name, Vector3 position)
        {
            GameObject g = Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            if (g == null) throw new ArgumentException("no active object '" + name + "'");
            g.transform.position = position;
        }

                static Collider ColliderOf(string name)
        {
            GameObject g = Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            Collider c = g != null ? g.GetComponentInChildren<Collider>() : null;
            if (c == null) throw new ArgumentException("no active object with a collider '" + name + "'");
            return c;
        }

        /// <summary>Types into an active input field, as the on-screen keyboard does: the text, then the end of the edit.</summary>
        public static void Type(string name, string text)
        {
            InputField input = UnityEngine.Object.FindObjectsOfType<InputField>().FirstOrDefault(i => i.name == name);
            if (input == null) throw new ArgumentException("no active input field '" + name + "'");
            input.text = text;
            if (input.textComponent != null) input.textComponent.text = text;
            input.onEndEdit.Invoke(text);
        }
    }
}
