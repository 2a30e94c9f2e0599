/*
 * Builds scene 0's objects through the Example.Build helpers: a tagged camera, then a canvas whose
 * splash panel holds a fill image that starts at zero and is handed to a Splash component, and
 * finally a separate object that carries Escape.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Scene 0 "splash": the loading bar, then scene 1; Back quits.</summary>
    public static class SplashScene
    {
        public static void Build()
        {
            Example.Build.Obj("Main Camera", null, null, "MainCamera").AddComponent<Camera>();
            GameObject canvas = Example.Build.Obj("Canvas");
            GameObject splash = Example.Build.Obj("SplashPanel", canvas.transform);
            Image fill = Example.Build.Image(splash.transform, "Fill");
            fill.fillAmount = 0f;
            splash.AddComponent<Splash>().fillImg = fill;
            Example.Build.Obj("Escape").AddComponent<Escape>();
        }
    }
}
