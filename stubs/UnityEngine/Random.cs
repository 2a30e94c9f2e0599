// Stand-in for Unity's Random (UnityEngine), for building and running the game's scripts without Unity.
using System;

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

        /// <summary>A point inside (or on) the circle of radius 1.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Signed(), Signed());
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        /// <summary>A point on the sphere of radius 1.</summary>
        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Signed(), Signed(), Signed());
                    float sqr = p.sqrMagnitude;
                    if (sqr <= 1f && sqr > 1e-4f)
                    {
                        return p / (float)Math.Sqrt(sqr);
                    }
                }
            }
        }

        /// <summary>A uniformly distributed random rotation.</summary>
        public static Quaternion rotation
        {
            get
            {
                double u1 = generator.NextDouble();
                double u2 = generator.NextDouble() * 2.0 * Math.PI;
                double u3 = generator.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1);
                double b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)),
                    (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }

        public static Quaternion rotationUniform
        {
            get { return rotation; }
        }

        private static float Signed()
        {
            return (float)(generator.NextDouble() * 2.0 - 1.0);
        }
    }
}
