// Stand-in for EZ Camera Shake's CameraShakeInstance (asset-store package): one shake, with its
// strength, speed, influences and fade in/out, that a CameraShaker adds to its camera each frame.
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Where a shake is in its life: growing, at full strength, dying away, or silent.
    /// </summary>
    public enum CameraShakeState
    {
        FadingIn,
        FadingOut,
        Sustained,
        Inactive
    }

    /// <summary>
    /// One shake. Its noise moves faster with Roughness and is as large as Magnitude times
    /// ScaleMagnitude times the fade (0 to 1). A one-shot shake fades in, then straight out; a
    /// sustained one stays at full strength until StartFadeOut.
    /// </summary>
    public class CameraShakeInstance
    {
        static int created;

        public float Magnitude;
        public float Roughness;
        public float ScaleMagnitude = 1f;
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;

        /// <summary>
        /// When true, the shaker drops this shake once it is silent (Inactive).
        /// </summary>
        public bool DeleteOnInactive;

        float fade;
        float fadeInTime;
        float fadeOutTime;
        bool fadingIn;
        bool fadingOut;
        bool sustain;
        float tick;
        float seed;

        /// <summary>
        /// A one-shot shake: fades in over fadeInTime, then out over fadeOutTime, and is dropped.
        /// </summary>
        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            Init(magnitude, roughness);
            this.fadeOutTime = fadeOutTime;
            DeleteOnInactive = true;
            sustain = false;
            if (fadeInTime > 0f)
            {
                BeginFadeIn(fadeInTime);
            }
            else
            {
                fade = 1f;
                StartFadeOut(fadeOutTime);
            }
        }

        /// <summary>
        /// A sustained shake at full strength from the start, until StartFadeOut.
        /// </summary>
        public CameraShakeInstance(float magnitude, float roughness)
        {
            Init(magnitude, roughness);
            fade = 1f;
            sustain = true;
        }

        void Init(float magnitude, float roughness)
        {
            Magnitude = magnitude;
            Roughness = roughness;
            // A different place in the noise for each shake, without drawing from Random.
            created++;
            seed = 10f + (created * 37.3f) % 500f;
        }

        public CameraShakeState CurrentState
        {
            get
            {
                if (fadingIn)
                {
                    return CameraShakeState.FadingIn;
                }
                if (fadingOut)
                {
                    return CameraShakeState.FadingOut;
                }
                return fade > 0f ? CameraShakeState.Sustained : CameraShakeState.Inactive;
            }
        }

        /// <summary>
        /// Grows the shake to full strength over the given seconds (at once for 0) and holds it
        /// there.
        /// </summary>
        public void StartFadeIn(float fadeInTime)
        {
            BeginFadeIn(fadeInTime);
            sustain = true;
        }

        /// <summary>
        /// Dies away over the given seconds (at once for 0).
        /// </summary>
        public void StartFadeOut(float fadeOutTime)
        {
            fadingIn = false;
            sustain = false;
            this.fadeOutTime = fadeOutTime;
            if (fadeOutTime <= 0f)
            {
                fade = 0f;
                fadingOut = false;
            }
            else
            {
                fadingOut = fade > 0f;
            }
        }

        /// <summary>
        /// Starts a sustained shake silent and grows it over the given seconds.
        /// </summary>
        internal void FadeInFromSilence(float time)
        {
            if (time > 0f)
            {
                fade = 0f;
            }
            BeginFadeIn(time);
            sustain = true;
        }

        void BeginFadeIn(float time)
        {
            fadingOut = false;
            fadeInTime = time;
            if (time <= 0f)
            {
                fade = 1f;
                fadingIn = false;
            }
            else
            {
                fadingIn = fade < 1f;
            }
        }

        /// <summary>
        /// Advances the fade and the noise by deltaTime seconds; returns this frame's shake, each
        /// axis between -1 and 1 times Magnitude, ScaleMagnitude and the fade.
        /// </summary>
        internal Vector3 UpdateShake(float deltaTime)
        {
            if (fadingIn)
            {
                fade += deltaTime / fadeInTime;
                if (fade >= 1f)
                {
                    fade = 1f;
                    fadingIn = false;
                    if (!sustain)
                    {
                        StartFadeOut(fadeOutTime);
                    }
                }
            }
            else if (fadingOut)
            {
                fade -= deltaTime / fadeOutTime;
                if (fade <= 0f)
                {
                    fade = 0f;
                    fadingOut = false;
                }
            }

            if (fade <= 0f)
            {
                return Vector3.zero;
            }

            tick += deltaTime * Roughness * fade;
            float size = Magnitude * ScaleMagnitude * fade;
            Vector3 noise = new Vector3(
                Mathf.PerlinNoise(tick, seed) - 0.5f,
                Mathf.PerlinNoise(seed, tick) - 0.5f,
                Mathf.PerlinNoise(tick + seed, tick + 2f * seed) - 0.5f);
            return noise * (2f * size);
        }
    }
}
