// Stand-in for Unity's Color (UnityEngine), for building and running the game's scripts without Unity.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An RGBA colour with float components, normally in [0, 1].
    /// </summary>
    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
    }
}
