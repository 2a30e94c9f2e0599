// Stand-in for Unity's AnimationCurve (UnityEngine), for building and running the game's scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// One key of an AnimationCurve: a value at a time, with the slopes coming in and going out.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }
    }

    /// <summary>
    /// A curve through keys sorted by time. Between two keys it is the cubic Hermite spline given by
    /// their values and the first key's out tangent and the second key's in tangent (an infinite
    /// tangent holds the first key's value, a step); before the first key and after the last it holds
    /// their values. An empty curve evaluates to 0.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve()
        {
            m_Keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = Sorted(keys);
        }

        private Keyframe[] Keys
        {
            get { return m_Keys ?? (m_Keys = new Keyframe[0]); }
        }

        private static Keyframe[] Sorted(Keyframe[] keys)
        {
            if (keys == null)
            {
                return new Keyframe[0];
            }
            List<Keyframe> list = new List<Keyframe>(keys);
            // A stable sort, so keys at equal times keep their order.
            List<Keyframe> sorted = new List<Keyframe>(list.Count);
            foreach (Keyframe k in list)
            {
                int i = sorted.Count;
                while (i > 0 && sorted[i - 1].time > k.time)
                {
                    i--;
                }
                sorted.Insert(i, k);
            }
            return sorted.ToArray();
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = Keys;
            if (k.Length == 0)
            {
                return 0f;
            }
            if (time <= k[0].time || k.Length == 1)
            {
                return k[0].value;
            }
            if (time >= k[k.Length - 1].time)
            {
                return k[k.Length - 1].value;
            }
            int i = 0;
            while (i < k.Length - 2 && time >= k[i + 1].time)
            {
                i++;
            }
            Keyframe a = k[i];
            Keyframe b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f)
            {
                return b.value;
            }
            float m0 = a.outTangent;
            float m1 = b.inTangent;
            if (float.IsInfinity(m0) || float.IsInfinity(m1))
            {
                return a.value;
            }
            float s = (time - a.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * a.value + h10 * dt * m0 + h01 * b.value + h11 * dt * m1;
        }
    }
}
