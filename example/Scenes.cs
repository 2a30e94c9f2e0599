using UnityEngine;

namespace Example
{
    /// <summary>The build's scenes, by build index, as the player would load them.</summary>
    public static class Scenes
    {
        /// <summary>A fresh player with its PlayerPrefs file (null: in memory only), at scene 0.</summary>
        public static void Start(string prefsFile)
        {
            EngineHost.Reset(prefsFile);
            EngineHost.RegisterScene("splash", SplashScene.Build);
            EngineHost.RegisterScene("main", MainScene.Build);
            EngineHost.RegisterScene("start", StartScene.Build);
            EngineHost.LoadScene(0);
        }
    }
}
