// Stands in for DOTween (DG.Tweening) for this project: the DOTween class, tweens with their settings
// and the hidden object that advances them each frame. Only what the game's scripts call is here.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Unset (an Ease field left alone) means the default ease, OutQuad.
    /// </summary>
    public enum Ease
    {
        Unset = 0,
        Linear,
        InSine,
        InOutSine,
        InQuad,
        OutQuad,
        OutExpo,
        InBack,
        OutBack
    }

    public enum LoopType
    {
        Restart
    }

    /// <summary>
    /// Fast takes the shortest way to the end angles; FastBeyond360 turns through all of the given
    /// degrees.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public static class DOTween
    {
        private static DOTweenComponent driver;

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Float(null, getter, setter, endValue, duration);
        }

        public static Tween To(Func<int> getter, Action<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int>(null, getter, setter, endValue, duration,
                (from, to, t) => (int)MathF.Round(from + (to - from) * t), (a, b) => a + b));
        }

        public static Tween To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return Vector(null, getter, setter, endValue, duration, new VectorOptions());
        }

        /// <summary>
        /// Kills the tweens whose target or id is targetOrId; complete first puts them at their end
        /// and calls their OnComplete.
        /// </summary>
        public static void Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null)
            {
                return;
            }
            foreach (Tween tween in LiveTweens())
            {
                if (ReferenceEquals(tween.target, targetOrId) || Equals(tween.id, targetOrId))
                {
                    tween.Kill(complete);
                }
            }
        }

        public static void KillAll(bool complete = false)
        {
            foreach (Tween tween in LiveTweens())
            {
                tween.Kill(complete);
            }
        }

        /// <summary>
        /// Plays the paused tweens. Every tween here plays from its creation and nothing in the
        /// scripts pauses one, so there is never one to play.
        /// </summary>
        public static void PlayAll()
        {
        }

        internal static Tween Float(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(target, getter, setter, endValue, duration,
                (from, to, t) => from + (to - from) * t, (a, b) => a + b));
        }

        internal static Tween Vector(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue,
            float duration, VectorOptions options)
        {
            return Add(new TweenerCore<Vector3>(target, getter, setter, endValue, duration, options.Evaluate,
                (a, b) => a + b));
        }

        /// <summary>
        /// Registers a new tween with the hidden driver object, created on first use and again once
        /// destroyed (its tweens go with it).
        /// </summary>
        internal static Tween Add(Tween tween)
        {
            if (driver == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                driver = holder.AddComponent<DOTweenComponent>();
            }
            driver.tweens.Add(tween);
            return tween;
        }

        private static Tween[] LiveTweens()
        {
            return driver == null ? new Tween[0] : driver.tweens.ToArray();
        }
    }

    /// <summary>
    /// A tween: after its delay it takes its start value and moves to its end value over its duration
    /// with its ease. The settings return the tween, so that they chain.
    /// </summary>
    public abstract class Tween
    {
        private const float BackOvershoot = 1.70158f;

        internal object target;
        internal object id;
        internal bool isIndependentUpdate;
        internal bool isActive = true;
        internal bool isComplete;
        protected bool isRelative;
        private readonly float duration;
        private float delay;
        private Ease ease;
        private AnimationCurve easeCurve;
        private int loops = 1;
        private bool autoKill = true;
        private Action onStart;
        private Action onUpdate;
        private Action onComplete;
        private bool started;
        private float elapsed;
        private int loopsDone;

        protected Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        /// <summary>
        /// Takes the start value (and the end value of a relative tween).
        /// </summary>
        protected abstract void Startup();

        /// <summary>
        /// Sets the value at the eased fraction t of the way (0 start, 1 end; Back eases overshoot).
        /// </summary>
        protected abstract void Apply(float t);

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            easeCurve = null;
            return this;
        }

        /// <summary>
        /// The curve gives the eased fraction for each fraction of the duration, both from 0 to 1.
        /// </summary>
        public Tween SetEase(AnimationCurve curve)
        {
            easeCurve = curve;
            return this;
        }

        /// <summary>
        /// True runs the tween on unscaled time, so it goes on while Time.timeScale is 0.
        /// </summary>
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            this.isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>
        /// Plays the tween loops times in all, each from the start value again; -1 loops for ever.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        /// <summary>
        /// The end value given becomes an amount added to the start value.
        /// </summary>
        public Tween SetRelative()
        {
            isRelative = true;
            return this;
        }

        public Tween SetId(object id)
        {
            this.id = id;
            return this;
        }

        /// <summary>
        /// False keeps the tween alive once complete (it is still found by Kill).
        /// </summary>
        public Tween SetAutoKill(bool autoKill)
        {
            this.autoKill = autoKill;
            return this;
        }

        public Tween OnStart(Action action)
        {
            onStart = action;
            return this;
        }

        public Tween OnUpdate(Action action)
        {
            onUpdate = action;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal void Step(float deltaTime)
        {
            if (!started)
            {
                delay -= deltaTime;
                if (delay > 0f)
                {
                    return;
                }
                deltaTime = -delay;
                started = true;
                Startup();
                onStart?.Invoke();
                if (!isActive)
                {
                    return;
                }
            }
            elapsed += deltaTime;
            if (elapsed < duration)
            {
                Apply(Eased(elapsed / duration));
                onUpdate?.Invoke();
            }
            else if (loops == -1 || ++loopsDone < loops)
            {
                elapsed = duration > 0f ? elapsed % duration : 0f;
                Apply(Eased(duration > 0f ? elapsed / duration : 0f));
                onUpdate?.Invoke();
            }
            else
            {
                Apply(Eased(1f));
                onUpdate?.Invoke();
                Finish();
            }
        }

        /// <summary>
        /// Stops the tween; complete puts it at its end first and calls its OnComplete.
        /// </summary>
        internal void Kill(bool complete)
        {
            if (!isActive)
            {
                return;
            }
            isActive = false;
            if (complete && !isComplete)
            {
                if (!started)
                {
                    started = true;
                    Startup();
                }
                Apply(Eased(1f));
                Finish();
            }
        }

        private void Finish()
        {
            isComplete = true;
            if (autoKill)
            {
                isActive = false;
            }
            onComplete?.Invoke();
        }

        private float Eased(float t)
        {
            if (easeCurve != null)
            {
                return easeCurve.Evaluate(t);
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.InOutSine:
                    return (1f - MathF.Cos(t * MathF.PI)) / 2f;
                case Ease.InQuad:
                    return t * t;
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
                case Ease.InBack:
                    return t * t * ((BackOvershoot + 1f) * t - BackOvershoot);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                default:
                    return t * (2f - t);
            }
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// A tween of one value of type T through a getter and a setter; evaluate gives the value at a
    /// fraction of the way, and add makes a relative end value.
    /// </summary>
    public class TweenerCore<T> : Tween
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly T givenValue;
        private readonly Func<T, T, float, T> evaluate;
        private readonly Func<T, T, T> add;
        private T startValue;
        private T endValue;

        internal TweenerCore(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> evaluate, Func<T, T, T> add) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            givenValue = endValue;
            this.evaluate = evaluate;
            this.add = add;
        }

        protected override void Startup()
        {
            startValue = getter();
            endValue = isRelative ? add(startValue, givenValue) : givenValue;
        }

        protected override void Apply(float t)
        {
            setter(evaluate(startValue, endValue, t));
        }
    }

    /// <summary>
    /// The component on the hidden DontDestroyOnLoad object. It holds the tweens, and its Update
    /// advances each one on scaled or unscaled time as it is set. A tween whose target is destroyed,
    /// or that throws, is killed.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.isActive || tween.isComplete)
                {
                    continue;
                }
                if (tween.target is UnityEngine.Object target && target == null)
                {
                    tween.Kill(false);
                    continue;
                }
                try
                {
                    tween.Step(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    tween.Kill(false);
                    Debug.LogError("DOTween: a tween failed and was killed: " + e);
                }
            }
            tweens.RemoveAll(tween => !tween.isActive);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// How a Vector3 tween moves: shortestAngles (euler angles) turns each axis the short way round.
    /// </summary>
    public struct VectorOptions
    {
        public bool shortestAngles;

        public Vector3 Evaluate(Vector3 from, Vector3 to, float t)
        {
            Vector3 change = to - from;
            if (shortestAngles)
            {
                change = new Vector3(WrapAngle(change.x), WrapAngle(change.y), WrapAngle(change.z));
            }
            return from + change * t;
        }

        /// <summary>
        /// The same angle in degrees, between -180 and 180.
        /// </summary>
        internal static float WrapAngle(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
            {
                return degrees - 360f;
            }
            return degrees < -180f ? degrees + 360f : degrees;
        }

        internal static Vector3 WrapAngles(Vector3 angles)
        {
            return new Vector3(WrapAngle(angles.x), WrapAngle(angles.y), WrapAngle(angles.z));
        }
    }
}
