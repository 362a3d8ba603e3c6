using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Plays Unity's part: loads the first scene, runs the frames and reads typed commands from standard input, one a
    /// line, until its end: click NAME, type NAME TEXT, select NAME OPTION, enter NAME ZONE, leave NAME ZONE, press NAME,
    /// release NAME, back, drag X Y, pinch D, set NAME FIELD VALUE, frames N, look [NAME], screen, log, quit. NAME is an object's name or the label of a button. The data folder is the one that GAME_DATA_DIR names (else ./data).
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
                case "back":
                    Back();
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "drag":
                case "pinch":
                    if (command == "drag") Drag(float.Parse(parts[1]), float.Parse(parts[2]));
                    else Pinch(float.Parse(parts[1]));
                    Host.Frames(FramesAfterInput);
                    foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
                        Console.WriteLine("camera " + camera.name + ": position " + Show(camera.transform.position) + ", rotation " + Show(camera.transform.eulerAngles));
                    break;
                case "press":
                case "release":
                    Press(string.Join(" ", parts.Skip(1)), command == "press");
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "set":
                    string[] setting = (parts.Length > 2 ? parts[2] : "").Split(' ');
                    Set(parts[1], setting[0], setting.Length > 1 ? setting[1] : "");
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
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
                    Console.WriteLine("commands: click NAME | type NAME TEXT | select NAME OPTION | enter NAME ZONE | leave NAME ZONE | press NAME | release NAME | back | drag X Y | pinch D | set NAME FIELD VALUE | frames N | look [NAME] | screen | log | quit");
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

        /// <summary>Puts a finger down on an active button, pedal or wheel and keeps it there until release, as a touch
        /// does; the finger is at the top of the screen, so a pedal goes down all the way.</summary>
        public static void Press(string name, bool down)
        {
            GameObject g = FindButton(name)?.gameObject ?? Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            if (g == null) throw new ArgumentException("no active object '" + name + "'");
            var finger = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = new Vector2(Screen.width / 2f, Screen.height) };
            if (down) foreach (var h in g.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>()) h.OnPointerDown(finger);
            else foreach (var h in g.GetComponents<UnityEngine.EventSystems.IPointerUpHandler>()) h.OnPointerUp(finger);
        }

        /// <summary>Sets a public field of a component on an active object, as the Inspector does while the game plays (the
        /// weather's startRainManually, for one): true or false, a number or a text.</summary>
        public static void Set(string name, string field, string value)
        {
            GameObject g = Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            if (g == null) throw new ArgumentException("no active object '" + name + "'");
            foreach (Component c in g.GetComponents<Component>())
            {
                var f = c.GetType().GetField(field);
                if (f == null) continue;
                f.SetValue(c, Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                return;
            }
            throw new ArgumentException("no public field '" + field + "' on '" + name + "'");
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
        /// colliders of the two objects named (by name or by path, on the object or its children), phase Enter or Exit;
        /// an object that enters also stays for a physics step.</summary>
        public static void Touch(string name, string zone, string phase)
        {
            Collider a = ColliderOf(name), b = ColliderOf(zone);
            Host.Trigger(a, b, phase);
            if (phase == "Enter") Host.Trigger(a, b, "Stay");
        }

        static Collider ColliderOf(string name)
        {
            GameObject g = name.Contains("/") ? GameObject.Find(name) : Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            Collider c = g != null ? g.GetComponentInChildren<Collider>() : null;
            if (c == null) throw new ArgumentException("no active object with a collider '" + name + "'");
            return c;
        }

        /// <summary>The phone's back key: down for one frame, as Unity reports it (Escape).</summary>
        public static void Back()
        {
            Input.HostKeysDown.Add(KeyCode.Escape);
            Host.Frame();
            Input.HostKeysDown.Clear();
        }

        /// <summary>One finger on the middle of the screen, moved by (X, Y) pixels over a frame, then lifted.</summary>
        public static void Drag(float x, float y)
        {
            Vector2 from = new Vector2(960f, 540f), to = from + new Vector2(x, y);
            Touches(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
            Touches(new Touch { fingerId = 0, position = to, deltaPosition = to - from, phase = TouchPhase.Moved });
            Touches(new Touch { fingerId = 0, position = to, phase = TouchPhase.Ended });
            Input.HostTouches.Clear();
        }

        /// <summary>Two fingers 200 pixels apart that spread by D pixels (closer when D is negative) over a frame, then lift.</summary>
        public static void Pinch(float d)
        {
            Vector2 middle = new Vector2(960f, 540f), half = new Vector2(100f, 0f), spread = new Vector2(d / 2f, 0f);
            Touches(new Touch { fingerId = 0, position = middle - half, phase = TouchPhase.Began }, new Touch { fingerId = 1, position = middle + half, phase = TouchPhase.Began });
            Touches(new Touch { fingerId = 0, position = middle - half - spread, deltaPosition = -spread, phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = middle + half + spread, deltaPosition = spread, phase = TouchPhase.Moved });
            Input.HostTouches.Clear();
        }

        /// <summary>Runs a frame with these touches on the screen.</summary>
        static void Touches(params Touch[] touches)
        {
            Input.HostTouches.Clear();
            Input.HostTouches.AddRange(touches);
            Host.Frame();
        }

        static string Show(Vector3 v) { return "(" + v.x.ToString("F1") + ", " + v.y.ToString("F1") + ", " + v.z.ToString("F1") + ")"; }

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
