using UnityEngine;

namespace Example
{
    /// <summary>Scene 2 "start": the older runner (GameOver's Replay loads it by name).</summary>
    public static class StartScene
    {
        public static void Build()
        {
        }
    }
}
