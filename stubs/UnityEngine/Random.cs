// Stand-in for Unity's Random (UnityEngine), for building and running the game's scripts without Unity.
namespace UnityEngine
{
    /// <summary>
    /// Unity's random numbers, all drawn from one System.Random that InitState re-seeds (for tests).
    /// </summary>
    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>Re-seeds the generator: the same seed gives the same numbers afterwards.</summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return generator.Next(0, 16777217) / 16777216f; }
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>
        /// An int in [min, max): max is excluded, unless min equals max, which gives min. If min is
        /// greater than max the range is (max, min].
        /// </summary>
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return (int)(min + (long)(generator.NextDouble() * ((long)max - min)));
            }
            return (int)(min - (long)(generator.NextDouble() * ((long)min - max)));
        }

        /// <summary>A point inside (or on) the sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Signed(), Signed(), Signed());
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        private static float Signed()
        {
            return (float)(generator.NextDouble() * 2.0 - 1.0);
        }
    }
}
