// Stand-in for Unity's SceneManager, Scene and AsyncOperation (UnityEngine.SceneManagement): scenes are
// registered by the host (EngineHost) with a name, a build index and the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        internal bool done;

        public bool isDone
        {
            get { return done; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<KeyValuePair<AsyncOperation, int>> loading = new List<KeyValuePair<AsyncOperation, int>>();
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static Scene GetActiveScene()
        {
            return active;
        }

        static int IndexOf(string sceneName)
        {
            int index = scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0)
            {
                // Throws for a name that was never registered in this stub, where Unity logs an
                // error instead of throwing.
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
            return index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingLoad = () => LoadNow(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(IndexOf(sceneName));
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            loading.Add(new KeyValuePair<AsyncOperation, int>(operation, sceneBuildIndex));
            return operation;
        }

        /// <summary>At the end of a frame, an asynchronous load whose activation is allowed completes.</summary>
        internal static void EndOfFrame()
        {
            foreach (KeyValuePair<AsyncOperation, int> pending in loading.ToArray())
            {
                if (pending.Key.allowSceneActivation)
                {
                    // In this stub the first load whose activation is allowed completes in one
                    // frame, and LoadNow then drops every other pending load, unlike Unity, which
                    // loads over several frames and reports progress.
                    LoadNow(pending.Value);
                    pending.Key.done = true;
                    return;
                }
            }
        }

        internal static void LoadNow(int index)
        {
            loading.Clear();
            active = new Scene { name = scenes[index].Key, buildIndex = index };
            Engine.LoadNow(scenes[index].Value);
        }
    }
}
