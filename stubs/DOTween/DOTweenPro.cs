// Stands in for DOTween Pro (DG.Tweening) for this project: the DOTweenAnimation and DOTweenPath
// components that a scene sets up and the game's scripts play.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    /// <summary>
    /// A tween of this object's scale set up on the component. The first play takes the start value
    /// from the transform; DOPlayForward then tweens toward the end value and DOPlayBackwards back
    /// toward the start, each over the duration from wherever it is.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType
        {
            Scale
        }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        /// <summary>
        /// True plays on unscaled time, for panels shown while Time.timeScale is 0.
        /// </summary>
        public bool isIndependentUpdate;

        private bool hasValues;
        private Vector3 startValue;
        private Tween tween;

        public void DOPlayForward()
        {
            Play(true);
        }

        public void DOPlayBackwards()
        {
            Play(false);
        }

        private void Play(bool forward)
        {
            if (!hasValues)
            {
                startValue = transform.localScale;
                hasValues = true;
            }
            if (tween != null)
            {
                tween.Kill(false);
            }
            tween = DOTween.Vector(transform, () => transform.localScale, value => transform.localScale = value,
                    forward ? endValueV3 : startValue, duration, new VectorOptions())
                .SetEase(easeType)
                .SetUpdate(isIndependentUpdate);
        }
    }

    /// <summary>
    /// DOPlayForward moves this object's transform from where it is through the waypoints (world
    /// positions) at an even speed over the duration, on scaled time, then invokes onComplete. The
    /// path plays once.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> waypoints = new List<Vector3>();
        public float duration = 1f;
        public UnityEvent onComplete = new UnityEvent();

        private bool played;

        public void DOPlayForward()
        {
            if (played)
            {
                return;
            }
            played = true;
            DOTween.Add(new TweenerCore<Vector3>(transform, () => transform.position,
                    value => transform.position = value, Vector3.zero, duration, (from, to, t) => PointAlong(from, t),
                    null))
                .SetEase(Ease.Linear)
                .OnComplete(() => onComplete.Invoke());
        }

        /// <summary>
        /// The point at fraction t of the way along the lines from start through the waypoints.
        /// </summary>
        private Vector3 PointAlong(Vector3 start, float t)
        {
            float length = 0f;
            Vector3 previous = start;
            foreach (Vector3 point in waypoints)
            {
                length += Vector3.Distance(previous, point);
                previous = point;
            }
            float left = length * t;
            previous = start;
            foreach (Vector3 point in waypoints)
            {
                float step = Vector3.Distance(previous, point);
                if (left < step)
                {
                    return previous + (point - previous) * (left / step);
                }
                left -= step;
                previous = point;
            }
            return previous;
        }
    }
}
