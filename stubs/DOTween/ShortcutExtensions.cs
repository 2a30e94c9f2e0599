// Stands in for DOTween (DG.Tweening) for this project: the shortcut tweens on transforms, images and
// cameras that the game's scripts call. Each tween's target is the object it is called on.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Vector(transform, () => transform.position, value => transform.position = value, endValue,
                duration, new VectorOptions());
        }

        public static Tween DOMoveX(this Transform transform, float endValue, float duration)
        {
            return MoveAxis(transform, false, 0, endValue, duration);
        }

        public static Tween DOMoveY(this Transform transform, float endValue, float duration)
        {
            return MoveAxis(transform, false, 1, endValue, duration);
        }

        public static Tween DOMoveZ(this Transform transform, float endValue, float duration)
        {
            return MoveAxis(transform, false, 2, endValue, duration);
        }

        public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Vector(transform, () => transform.localPosition, value => transform.localPosition = value,
                endValue, duration, new VectorOptions());
        }

        public static Tween DOLocalMoveX(this Transform transform, float endValue, float duration)
        {
            return MoveAxis(transform, true, 0, endValue, duration);
        }

        public static Tween DOLocalMoveY(this Transform transform, float endValue, float duration)
        {
            return MoveAxis(transform, true, 1, endValue, duration);
        }

        public static Tween DOLocalMoveZ(this Transform transform, float endValue, float duration)
        {
            return MoveAxis(transform, true, 2, endValue, duration);
        }

        /// <summary>
        /// Turns the euler angles to endValue. The start angles are read between -180 and 180, so a
        /// FastBeyond360 turn to 360 is a whole turn however the angles read back.
        /// </summary>
        public static Tween DORotate(this Transform transform, Vector3 endValue, float duration,
            RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Vector(transform, () => VectorOptions.WrapAngles(transform.eulerAngles),
                value => transform.eulerAngles = value, endValue, duration,
                new VectorOptions { shortestAngles = mode == RotateMode.Fast });
        }

        public static Tween DOLocalRotate(this Transform transform, Vector3 endValue, float duration,
            RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Vector(transform, () => VectorOptions.WrapAngles(transform.localEulerAngles),
                value => transform.localEulerAngles = value, endValue, duration,
                new VectorOptions { shortestAngles = mode == RotateMode.Fast });
        }

        public static Tween DOScale(this Transform transform, float endValue, float duration)
        {
            return DOTween.Vector(transform, () => transform.localScale, value => transform.localScale = value,
                new Vector3(endValue, endValue, endValue), duration, new VectorOptions());
        }

        /// <summary>
        /// Kills the tweens whose target is this component, without completing them.
        /// </summary>
        public static void DOKill(this Component component)
        {
            DOTween.Kill(component);
        }

        /// <summary>
        /// Plays this component's paused tweens; as with DOTween.PlayAll, none is ever paused here.
        /// </summary>
        public static void DOPlay(this Component component)
        {
        }

        public static Tween DOFade(this Image image, float endValue, float duration)
        {
            return DOTween.Float(image, () => image.color.a, alpha =>
            {
                Color color = image.color;
                color.a = alpha;
                image.color = color;
            }, endValue, duration);
        }

        public static Tween DOFillAmount(this Image image, float endValue, float duration)
        {
            return DOTween.Float(image, () => image.fillAmount, value => image.fillAmount = value, endValue, duration);
        }

        public static Tween DOFieldOfView(this Camera camera, float endValue, float duration)
        {
            return DOTween.Float(camera, () => camera.fieldOfView, value => camera.fieldOfView = value, endValue,
                duration);
        }

        /// <summary>
        /// Shakes the camera's local rotation by up to strength degrees, vibrato times a second, and
        /// brings it back to where it was as the shake dies away linearly. Each new direction is
        /// nearly the opposite of the last, turned at random by up to about randomness degrees.
        /// </summary>
        public static Tween DOShakeRotation(this Camera camera, float duration, float strength, int vibrato,
            float randomness)
        {
            Transform transform = camera.transform;
            int segments = Math.Max(2, (int)MathF.Round(vibrato * duration));
            Vector3[] points = new Vector3[segments + 1];
            Vector3 direction = UnityEngine.Random.insideUnitSphere.normalized;
            for (int i = 1; i < segments; i++)
            {
                points[i] = direction * strength;
                direction = (-direction + UnityEngine.Random.insideUnitSphere * (randomness / 90f)).normalized;
            }
            return DOTween.Add(new TweenerCore<Vector3>(camera, () => VectorOptions.WrapAngles(transform.localEulerAngles),
                value => transform.localEulerAngles = value, Vector3.zero, duration,
                (from, to, t) => from + ShakeOffset(points, t), null)).SetEase(Ease.Linear);
        }

        private static Vector3 ShakeOffset(Vector3[] points, float t)
        {
            int segments = points.Length - 1;
            float position = t * segments;
            int i = Math.Min((int)position, segments - 1);
            return (points[i] + (points[i + 1] - points[i]) * (position - i)) * (1f - t);
        }

        /// <summary>
        /// Tweens one axis (0 x, 1 y, 2 z) of the position, leaving the others free to change.
        /// </summary>
        private static Tween MoveAxis(Transform transform, bool local, int axis, float endValue, float duration)
        {
            return DOTween.Float(transform, () => GetAxis(local ? transform.localPosition : transform.position, axis),
                value =>
                {
                    if (local)
                    {
                        transform.localPosition = WithAxis(transform.localPosition, axis, value);
                    }
                    else
                    {
                        transform.position = WithAxis(transform.position, axis, value);
                    }
                }, endValue, duration);
        }

        private static float GetAxis(Vector3 vector, int axis)
        {
            return axis == 0 ? vector.x : axis == 1 ? vector.y : vector.z;
        }

        private static Vector3 WithAxis(Vector3 vector, int axis, float value)
        {
            if (axis == 0)
            {
                vector.x = value;
            }
            else if (axis == 1)
            {
                vector.y = value;
            }
            else
            {
                vector.z = value;
            }
            return vector;
        }
    }
}
