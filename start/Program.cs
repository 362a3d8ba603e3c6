using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Plays Unity's part: loads the first scene, runs the frames and reads typed commands from standard input, one a
    /// line, until its end: click NAME, type NAME TEXT, select NAME OPTION, enter NAME ZONE, leave NAME ZONE, press NAME,
    /// release NAME, stick NAME X Y, back, drag X Y, pinch D, tap X Y, slide NAME VALUE, put NAME X Y Z, set NAME FIELD VALUE, frames N, look [NAME], screen, log, quit. NAME is an object's name or the label of a button. The data folder is the one that GAME_DATA_DIR names (else ./data).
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
            // The game ends as Unity ends it, so the saves it makes there run.
            Host.Quit();
            ShowErrors(shownLog);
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
                case "tap":
                case "slide":
                    if (command == "tap") Tap(float.Parse(parts[1]), float.Parse(parts[2]));
                    else Slide(parts[1], float.Parse(parts[2]));
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Render());
                    break;
                case "put":
                    string[] place = (parts.Length > 2 ? parts[1] + " " + parts[2] : "").Split(' ');
                    Put(place[0], new Vector3(float.Parse(place[1], CultureInfo.InvariantCulture), float.Parse(place[2], CultureInfo.InvariantCulture), float.Parse(place[3], CultureInfo.InvariantCulture)));
                    Host.Frames(FramesAfterInput);
                    Console.Write(ScreenText.Look(place[0]));
                    break;
                case "stick":
                    string[] offset = (parts.Length > 2 ? parts[2] : "").Split(' ');
                    Stick(parts[1], float.Parse(offset[0]), float.Parse(offset[offset.Length - 1]));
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
                    Console.WriteLine("commands: click NAME | type NAME TEXT | select NAME OPTION | enter NAME ZONE | leave NAME ZONE | press NAME | release NAME | stick NAME X Y | back | drag X Y | pinch D | tap X Y | slide NAME VALUE | put NAME X Y Z | set NAME FIELD VALUE | frames N | look [NAME] | screen | log | quit");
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

        /// <summary>Puts a finger down on an active joystick and moves it by X, Y pixels, where it stays until release.</summary>
        public static void Stick(string name, float x, float y)
        {
            GameObject g = Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<UnityEngine.EventSystems.IDragHandler>() != null);
            if (g == null) throw new ArgumentException("no active joystick '" + name + "'");
            Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var finger = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = from };
            foreach (var h in g.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>()) h.OnPointerDown(finger);
            finger.position = from + new Vector2(x, y);
            finger.delta = new Vector2(x, y);
            foreach (var h in g.GetComponents<UnityEngine.EventSystems.IDragHandler>()) h.OnDrag(finger);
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

        /// <summary>Moves an active object to a place in the world, as when something has carried it there.</summary>
        public static void Put(string name, Vector3 position)
        {
            GameObject g = Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            if (g == null) throw new ArgumentException("no active object '" + name + "'");
            g.transform.position = position;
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

        /// <summary>One finger on (X, Y) for a frame, then lifted: the area under it (an EventTrigger's rectangle) is pressed,
        /// and the paint brushes paint there.</summary>
        public static void Tap(float x, float y)
        {
            Vector2 point = new Vector2(x, y);
            Input.HostTouches.Clear();
            Input.HostTouches.Add(new Touch { fingerId = 0, position = point, phase = TouchPhase.Began });
            foreach (var area in UnityEngine.Object.FindObjectsOfType<UnityEngine.EventSystems.EventTrigger>())
            {
                RectTransform rect = area.GetComponent<RectTransform>();
                if (rect != null && rect.rect.Contains(rect.InverseTransformPoint(point)))
                    area.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = point });
            }
            Host.Frame();
            Touches(new Touch { fingerId = 0, position = point, phase = TouchPhase.Ended });
            Input.HostTouches.Clear();
        }

        /// <summary>Moves an active slider to the value; its event fires.</summary>
        public static void Slide(string name, float value)
        {
            Slider slider = UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == name);
            if (slider == null) throw new ArgumentException("no active slider '" + name + "'");
            slider.value = value;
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
