/*
 * Static helpers that work on each axis of a vector separately: one smooths Euler angles toward a
 * target, the other multiplies two vectors component by component.
 */
using UnityEngine;

namespace EZCameraShake
{
    public class CameraUtilities
    {
        /// <summary>
        /// Each axis goes through SmoothDampAngle, so wrap-around takes the short way: x going from
        /// 350 to 10 moves 20 degrees, not 340. The caller must pass the same velocity on every
        /// frame.
        /// </summary>
        public static Vector3 SmoothDampEuler(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            Vector3 result = default(Vector3);
            result.x = Mathf.SmoothDampAngle(current.x, target.x, ref velocity.x, smoothTime);
            result.y = Mathf.SmoothDampAngle(current.y, target.y, ref velocity.y, smoothTime);
            result.z = Mathf.SmoothDampAngle(current.z, target.z, ref velocity.z, smoothTime);
            return result;
        }

        /// <summary>
        /// For example, (1,2,3) and (2,0,1) give (2,0,3). v is a struct parameter, so the caller's
        /// vector stays unchanged.
        /// </summary>
        public static Vector3 MultiplyVectors(Vector3 v, Vector3 w)
        {
            v.x *= w.x;
            v.y *= w.y;
            v.z *= w.z;
            return v;
        }
    }
}
