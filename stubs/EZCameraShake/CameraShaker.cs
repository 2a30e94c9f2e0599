// Stand-in for EZ Camera Shake's CameraShaker (asset-store package): the component on the main
// camera that adds up its live shakes each frame into an offset of the camera's local position and
// rotation.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        /// <summary>
        /// The last shaker woken (the one on the main camera).
        /// </summary>
        public static CameraShaker Instance;

        /// <summary>
        /// Influences given to the shakes started by StartShake and ShakeOnce.
        /// </summary>
        public Vector3 DefaultPosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        public Vector3 DefaultRotInfluence = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Seconds that the rotation offset takes to catch up with the shake (SmoothDampEuler).
        /// </summary>
        public float rotationSmoothTime = 0.05f;

        readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();

        Vector3 positionOffset;
        Vector3 rotationOffset;
        Vector3 rotationVelocity;

        // The rest pose, and what this shaker last wrote, so that a value that another script
        // (a tween, an underpass dip) wrote in between becomes the new rest.
        bool wroteOnce;
        Vector3 restPosition;
        Vector3 restEuler;
        Vector3 writtenPosition;
        Vector3 writtenEuler;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Adds a shake (once) and returns it.
        /// </summary>
        public CameraShakeInstance Shake(CameraShakeInstance shake)
        {
            if (!shakes.Contains(shake))
            {
                shakes.Add(shake);
            }
            return shake;
        }

        /// <summary>
        /// A one-shot shake that fades in, then out, and is dropped.
        /// </summary>
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime);
            shake.PositionInfluence = DefaultPosInfluence;
            shake.RotationInfluence = DefaultRotInfluence;
            return Shake(shake);
        }

        /// <summary>
        /// A sustained shake that fades in over fadeInTime and lasts until its StartFadeOut. The
        /// caller keeps it to scale or fade it.
        /// </summary>
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness);
            shake.PositionInfluence = DefaultPosInfluence;
            shake.RotationInfluence = DefaultRotInfluence;
            shake.FadeInFromSilence(fadeInTime);
            return Shake(shake);
        }

        void Update()
        {
            float deltaTime = Time.deltaTime;
            Vector3 positionShake = Vector3.zero;
            Vector3 rotationShake = Vector3.zero;

            for (int i = shakes.Count - 1; i >= 0; i--)
            {
                CameraShakeInstance shake = shakes[i];
                Vector3 amount = shake.UpdateShake(deltaTime);
                positionShake += CameraUtilities.MultiplyVectors(amount, shake.PositionInfluence);
                rotationShake += CameraUtilities.MultiplyVectors(amount, shake.RotationInfluence);

                if (shake.CurrentState == CameraShakeState.Inactive && shake.DeleteOnInactive)
                {
                    shakes.RemoveAt(i);
                }
            }

            positionOffset = positionShake;
            rotationOffset = CameraUtilities.SmoothDampEuler(rotationOffset, rotationShake, ref rotationVelocity, rotationSmoothTime);

            ApplyOffsets();
        }

        void ApplyOffsets()
        {
            Transform t = transform;
            Vector3 position = t.localPosition;
            Vector3 euler = t.localEulerAngles;

            if (!wroteOnce)
            {
                restPosition = position;
                restEuler = euler;
                wroteOnce = true;
            }
            else
            {
                // Per axis for the position, so that a move of y alone keeps the rest of x and z.
                if (Moved(position.x, writtenPosition.x))
                {
                    restPosition.x = position.x;
                }
                if (Moved(position.y, writtenPosition.y))
                {
                    restPosition.y = position.y;
                }
                if (Moved(position.z, writtenPosition.z))
                {
                    restPosition.z = position.z;
                }
                if (Moved(euler.x, writtenEuler.x) || Moved(euler.y, writtenEuler.y) || Moved(euler.z, writtenEuler.z))
                {
                    restEuler = euler;
                }
            }

            t.localPosition = restPosition + positionOffset;
            t.localEulerAngles = restEuler + rotationOffset;
            writtenPosition = t.localPosition;
            writtenEuler = t.localEulerAngles;
        }

        static bool Moved(float now, float written)
        {
            return Mathf.Abs(now - written) > 0.0001f;
        }
    }
}
