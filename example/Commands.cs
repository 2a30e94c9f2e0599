using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The typed commands: each turns into frames, touches, keys or button presses for the engine.
    /// </summary>
    public static class Commands
    {
        public static TextWriter Output = Console.Out;

        /// <summary>Runs one command line; false once the game should end.</summary>
        public static bool Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            Output.WriteLine("> " + line);
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0].ToLowerInvariant())
            {
                case "wait":
                    EngineHost.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "swipe":
                    Swipe(argument.ToLowerInvariant());
                    break;
                case "tap":
                    Tap();
                    break;
                case "doubletap":
                    Tap();
                    EngineHost.Frame();
                    Tap();
                    break;
                case "key":
                    if (!Enum.TryParse(argument, true, out KeyCode key))
                    {
                        Output.WriteLine("unknown key: " + argument);
                        break;
                    }
                    EngineHost.PressKey(key);
                    EngineHost.Frame();
                    break;
                case "click":
                    Click(argument);
                    break;
                case "scene":
                    int index;
                    if (int.TryParse(argument, out index))
                    {
                        EngineHost.LoadScene(index);
                    }
                    else
                    {
                        EngineHost.LoadScene(argument);
                    }
                    break;
                case "screen":
                    Output.Write(Screen());
                    break;
                case "quit":
                    return false;
                default:
                    Output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return !EngineHost.QuitRequested;
        }

        static readonly Vector2 Middle = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);

        /// <summary>A finger drag of a quarter of the screen over four frames, as a touch and as the mouse the phone makes of it.</summary>
        static void Swipe(string direction)
        {
            Vector2 way = direction == "left" ? Vector2.left : direction == "right" ? Vector2.right : direction == "up" ? Vector2.up : Vector2.down;
            Vector2 distance = new Vector2(way.x * UnityEngine.Screen.width, way.y * UnityEngine.Screen.height) / 4f;
            EngineHost.SetMouse(Middle, true, true, false);
            EngineHost.AddTouch(Middle, TouchPhase.Began);
            EngineHost.Frame();
            for (int step = 1; step <= 3; step++)
            {
                Vector2 at = Middle + distance * step / 3f;
                EngineHost.SetMouse(at, false, true, false);
                EngineHost.AddTouch(at, TouchPhase.Moved);
                EngineHost.Frame();
            }
            EngineHost.SetMouse(Middle + distance, false, false, true);
            EngineHost.AddTouch(Middle + distance, TouchPhase.Ended);
            EngineHost.Frame();
        }

        static void Tap()
        {
            EngineHost.SetMouse(Middle, true, true, false);
            EngineHost.AddTouch(Middle, TouchPhase.Began);
            EngineHost.Frame();
            EngineHost.SetMouse(Middle, false, false, true);
            EngineHost.AddTouch(Middle, TouchPhase.Ended);
            EngineHost.Frame();
        }

        static void Click(string name)
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable);
            if (button == null)
            {
                Output.WriteLine("no button '" + name + "' on screen");
                return;
            }
            EngineHost.Click(button.gameObject);
        }

        /// <summary>What a player would see: the scene, each active panel, each active text and the runner's position.</summary>
        public static string Screen()
        {
            StringWriter s = new StringWriter();
            s.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            GameObject canvas = GameObject.Find("Canvas");
            if (canvas != null)
            {
                foreach (Transform panel in canvas.transform)
                {
                    if (panel.gameObject.activeInHierarchy)
                    {
                        s.WriteLine("panel: " + panel.name);
                    }
                }
            }
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                s.WriteLine("text " + text.name + ": " + text.text);
            }
            GameObject runner = GameObject.FindWithTag("Player");
            if (runner != null)
            {
                Vector3 p = runner.transform.position;
                s.WriteLine(string.Format(CultureInfo.InvariantCulture, "runner: ({0:0.00}, {1:0.00}, {2:0.00})", p.x, p.y, p.z));
            }
            return s.ToString();
        }
    }
}
