// Stand-in for Unity's Rect (UnityEngine), for building and running the game's scripts without Unity.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned rectangle given by its corner (x, y) and its width and height.
    /// </summary>
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        private float m_XMin;
        private float m_YMin;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_XMin = x;
            m_YMin = y;
            m_Width = width;
            m_Height = height;
        }

        public bool Equals(Rect other)
        {
            return m_XMin.Equals(other.m_XMin) && m_YMin.Equals(other.m_YMin)
                && m_Width.Equals(other.m_Width) && m_Height.Equals(other.m_Height);
        }

        public override bool Equals(object other)
        {
            return other is Rect r && Equals(r);
        }

        public override int GetHashCode()
        {
            return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1);
        }

        public override string ToString()
        {
            return "(x:" + m_XMin.ToString("F2", CultureInfo.InvariantCulture)
                + ", y:" + m_YMin.ToString("F2", CultureInfo.InvariantCulture)
                + ", width:" + m_Width.ToString("F2", CultureInfo.InvariantCulture)
                + ", height:" + m_Height.ToString("F2", CultureInfo.InvariantCulture) + ")";
        }
    }
}
