// The host's side of the engine stand-in (no Unity type): what the Unity player does around the
// scripts. example/ and the tests register scenes, load one, run frames and set the next frame's input.
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>One frame of real time.</summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>Destroys everything and starts a fresh player whose PlayerPrefs live in the given file (none: in memory).</summary>
        public static void Reset(string prefsFile)
        {
            Engine.Reset();
            SceneManager.scenes.Clear();
            PlayerPrefs.Load(prefsFile);
            Application.quitRequested = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            SceneManager.scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(name, build));
        }

        public static void LoadScene(int index)
        {
            SceneManager.LoadNow(index);
        }

        public static void LoadScene(string name)
        {
            LoadScene(SceneManager.scenes.FindIndex(s => s.Key == name));
        }

        public static void Frame()
        {
            Engine.Step(FrameTime);
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Application.quitRequested; i--)
            {
                Frame();
            }
        }

        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }

        public static Action<LogType, string> Log
        {
            get { return Debug.sink; }
            set { Debug.sink = value; }
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>The next frame's mouse: its position and whether button 0 goes down, stays held or comes up.</summary>
        public static void SetMouse(Vector2 position, bool down, bool held, bool up)
        {
            Input.mousePosition = position;
            Input.buttonsDown[0] = down;
            Input.buttonsHeld[0] = held;
            Input.buttonsUp[0] = up;
        }

        public static void AddTouch(Vector2 position, TouchPhase phase)
        {
            Input.touches.Add(new Touch { position = position, phase = phase });
        }

        /// <summary>Pointer down, up and click to the object's handlers (a Button's click invokes its onClick).</summary>
        public static void Click(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>())
            {
                Call(() => h.OnPointerDown(data));
            }
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>())
            {
                Call(() => h.OnPointerUp(data));
            }
            foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>())
            {
                Call(() => h.OnPointerClick(data));
            }
        }

        static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
