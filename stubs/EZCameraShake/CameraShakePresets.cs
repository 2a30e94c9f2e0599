// Stand-in for EZ Camera Shake's CameraShakePresets (asset-store package): ready-made shakes.
using UnityEngine;

namespace EZCameraShake
{
    public static class CameraShakePresets
    {
        /// <summary>
        /// A new one-shot shake each time: a hard, rough jolt that dies away over 1.5 seconds,
        /// moving the camera a little and tilting it mostly up and down.
        /// </summary>
        public static CameraShakeInstance Explosion
        {
            get
            {
                CameraShakeInstance shake = new CameraShakeInstance(5f, 10f, 0f, 1.5f);
                shake.PositionInfluence = new Vector3(0.25f, 0.25f, 0.25f);
                shake.RotationInfluence = new Vector3(4f, 1f, 1f);
                return shake;
            }
        }
    }
}
