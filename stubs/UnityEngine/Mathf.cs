// Stand-in for Unity's Mathf (UnityEngine), for building and running the game's scripts without Unity.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths helpers, as in Unity. Angles are in degrees unless the name says otherwise.
    /// </summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = PI * 2f / 360f;
        public static readonly float Epsilon = float.Epsilon;

        public static float Abs(float f) { return Math.Abs(f); }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float LerpUnclamped(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>t wrapped into [0, length).</summary>
        public static float Repeat(float t, float length)
        {
            return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
        }

        /// <summary>The shortest signed difference from current to target, in degrees, in (-180, 180].</summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            if (delta > 180f)
            {
                delta -= 360f;
            }
            return delta;
        }

        /// <summary>
        /// Moves current towards target like a critically damped spring that takes about smoothTime to
        /// get there, never faster than maxSpeed and never past the target. A zero deltaTime (paused
        /// game) leaves both the value and the velocity as they are.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            if (deltaTime <= 0f)
            {
                return current;
            }
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float k = omega * deltaTime;
            // Close approximation of exp(-k).
            float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);

            float originalTarget = target;
            float maxChange = maxSpeed * smoothTime;
            float change = Clamp(current - target, -maxChange, maxChange);
            target = current - change;

            float temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float output = target + (change + temp) * decay;

            if ((originalTarget - current > 0f) == (output > originalTarget))
            {
                output = originalTarget;
                currentVelocity = (output - originalTarget) / deltaTime;
            }
            return output;
        }

        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDampAngle(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
        }

        /// <summary>SmoothDamp for angles in degrees: goes the shorter way round.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            target = current + DeltaAngle(current, target);
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, deltaTime);
        }

        // ---- Perlin noise: gradient noise on a repeating 256 x 256 lattice. ----

        static readonly int[] perm = MakePermutation();

        static int[] MakePermutation()
        {
            int[] p = new int[512];
            int[] basis = new int[256];
            for (int i = 0; i < 256; i++)
            {
                basis[i] = i;
            }
            // Fixed shuffle so the noise is the same on every run.
            uint state = 0x9E3779B9u;
            for (int i = 255; i > 0; i--)
            {
                state = state * 1664525u + 1013904223u;
                int j = (int)((state >> 8) % (uint)(i + 1));
                int tmp = basis[i];
                basis[i] = basis[j];
                basis[j] = tmp;
            }
            for (int i = 0; i < 512; i++)
            {
                p[i] = basis[i & 255];
            }
            return p;
        }

        static float Fade(float t)
        {
            return t * t * t * (t * (t * 6f - 15f) + 10f);
        }

        static float Gradient(int hash, float x, float y)
        {
            // Eight directions: the axes and the diagonals (diagonals scaled to unit length).
            const float d = 0.70710678f;
            switch (hash & 7)
            {
                case 0: return x;
                case 1: return -x;
                case 2: return y;
                case 3: return -y;
                case 4: return (x + y) * d;
                case 5: return (x - y) * d;
                case 6: return (-x + y) * d;
                default: return (-x - y) * d;
            }
        }

        /// <summary>Smooth 2D noise in [0, 1]; nearby points give nearby values.</summary>
        public static float PerlinNoise(float x, float y)
        {
            float fx = (float)Math.Floor(x);
            float fy = (float)Math.Floor(y);
            int xi = (int)((long)fx & 255);
            int yi = (int)((long)fy & 255);
            float xf = x - fx;
            float yf = y - fy;
            float u = Fade(xf);
            float v = Fade(yf);

            int aa = perm[perm[xi] + yi];
            int ab = perm[perm[xi] + yi + 1];
            int ba = perm[perm[xi + 1] + yi];
            int bb = perm[perm[xi + 1] + yi + 1];

            float x1 = LerpUnclamped(Gradient(aa, xf, yf), Gradient(ba, xf - 1f, yf), u);
            float x2 = LerpUnclamped(Gradient(ab, xf, yf - 1f), Gradient(bb, xf - 1f, yf - 1f), u);
            float n = LerpUnclamped(x1, x2, v);
            // n lies within about [-0.71, 0.71].
            return Clamp01(0.5f + n * 0.7f);
        }
    }
}
