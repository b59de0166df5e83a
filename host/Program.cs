// The start: plays the engine's part. It runs the player loop and reads commands from standard input,
// one a line, printing what each did. Log output of the game goes to stderr.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        static bool s_Quit;

        public static void Main(string[] args)
        {
            Start();
            string line;
            while (!s_Quit && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.WriteLine(Execute(line));
            }
        }

        /// <summary>Registers the scenes and prefabs and loads the first scene, as the engine starts the game.</summary>
        public static void Start()
        {
            s_Quit = false;
            RoomScene.Register();
            ChallengeScene.Register();
            LevelManager.Instance.LoadLevel(Level.Room);
            UnityEngine.SceneManagement.SceneManager.LoadScene(LevelManager.Instance.GetLevelName(Level.Room));
            PlayerLoop.RunFrame();
        }

        /// <summary>Runs one command line and returns what it did.</summary>
        public static string Execute(string line)
        {
            string command = line, arg = "";
            int space = line.IndexOf(' ');
            if (space >= 0) { command = line.Substring(0, space); arg = line.Substring(space + 1).Trim(); }
            switch (command)
            {
                case "frames":
                {
                    int n;
                    if (!int.TryParse(arg, out n) || n < 0) return "usage: frames N";
                    for (int i = 0; i < n && !s_Quit; i++) PlayerLoop.RunFrame();
                    return string.Format(CultureInfo.InvariantCulture, "ran {0} frames (frame {1}, time {2:0.00}s, scene '{3}')",
                        n, Time.frameCount, Time.time, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                }
                case "show": return Show();
                case "click": return Pointer(arg, "click");
                case "enter": return Pointer(arg, "enter");
                case "exit": return Pointer(arg, "exit");
                case "type": return Type(arg);
                case "hold":
                {
                    string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    float value;
                    if (parts.Length != 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        return "usage: hold AXIS VALUE";
                    Input.SetAxis(parts[0], value);
                    return string.Format(CultureInfo.InvariantCulture, "holding axis {0} at {1}", parts[0], value);
                }
                case "press":
                    if (arg.Length == 0) return "usage: press BUTTON";
                    Input.PressButton(arg);
                    return "pressed " + arg + " (down in the next frame)";
                case "quit":
                    s_Quit = true;
                    return "quit";
                default:
                    return "unknown command: " + command + " (frames N, show, click PATH, enter PATH, exit PATH, type TEXT, hold AXIS VALUE, press BUTTON, quit)";
            }
        }

        static string PathOf(Transform t)
        {
            string path = t.name;
            for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
            return path;
        }

        // every active Text with its path
        static string Show()
        {
            List<string> lines = new List<string>();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                if (text.isActiveAndEnabled) lines.Add(PathOf(text.transform) + ": " + text.text);
            return lines.Count == 0 ? "no text on screen" : string.Join(Environment.NewLine, lines);
        }

        // Pointer events as the event system sends them: a click goes to the first object, from the one at the
        // path up through its parents, that handles clicks; enter and exit go to the object and each parent.
        static string Pointer(string path, string kind)
        {
            GameObject target = GameObject.Find(path);
            if (target == null) return "no active object at " + path;
            PointerEventData data = new PointerEventData(EventSystem.current) { pointerEnter = target };
            if (kind == "click")
            {
                data.pointerPress = target;
                data.clickCount = 1;
                GameObject handler = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
                return handler == null ? "clicked " + path + ": nothing handles the click" : "clicked " + PathOf(handler.transform);
            }
            int handled = 0;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool done = kind == "enter"
                    ? ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler)
                    : ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                if (done) handled++;
            }
            return (kind == "enter" ? "entered " : "exited ") + path + " (" + handled + " object(s) handled it)";
        }

        // the VR keyboard: the text is typed, then Enter is pressed
        static string Type(string text)
        {
            GvrKeyboardDelegateBase keyboard = UnityEngine.Object.FindObjectOfType<GvrKeyboardDelegateBase>();
            if (keyboard == null || !keyboard.isActiveAndEnabled) return "no active keyboard";
            keyboard.OnKeyboardUpdate(text);
            keyboard.OnKeyboardEnterPressed(text);
            return "typed '" + text + "' on " + PathOf(keyboard.transform);
        }
    }
}
