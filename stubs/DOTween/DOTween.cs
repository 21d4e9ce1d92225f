// Stand-in for DOTween: tweens, sequences and their settings, run each frame by a hidden runner on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public abstract class Tween : ABSSequentiable
    {
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate, paused, killed, started, inSequence;
        internal object target;
        internal TweenCallback onComplete;

        internal virtual void Begin()
        {
        }

        internal abstract void Apply(float time);

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            if (duration <= 0f)
            {
                Apply(0f);
                return;
            }
            int cycle = Mathf.FloorToInt(time / duration);
            bool finished = loops >= 0 && cycle >= loops;
            if (finished) cycle = loops - 1;
            float t = finished ? 1f : (time - cycle * duration) / duration;
            // LoopType.Incremental gets no handling in this stub and plays like Restart, unlike
            // DOTween, which adds the full change again on each loop.
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1f - t;
            Apply(Eased(t) * duration);
        }

        private float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default: return t;
            }
        }

        internal bool Finished => loops >= 0 && elapsed - delay >= duration * loops;

        internal void Update(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return;
            Goto(elapsed - delay);
            if (Finished) Complete();
        }

        internal void Complete()
        {
            if (killed) return;
            if (loops >= 0) Goto(duration * loops);
            killed = true;
            onComplete?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private float _applied = -1f;

        internal override void Apply(float time)
        {
            foreach (var item in items)
            {
                if (time < item.at) continue;
                // Nested tweens are only moved through Goto here, so their own OnComplete
                // callbacks never fire, unlike DOTween, which calls them inside a Sequence.
                if (item.tween != null) item.tween.Goto(time - item.at);
                else if (_applied < item.at || item.at == 0f && _applied < 0f) item.callback?.Invoke();
            }
            _applied = time;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static GameObject _runner;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!_runner)
            {
                _runner = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(_runner);
                _runner.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Step()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.inSequence)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (t.paused) continue;
                try
                {
                    t.Update(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween safe mode: " + e.Message);
                    t.killed = true;
                }
            }
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, Mathf.LerpUnclamped));

        public static TweenerCore<string, string, StringOptions> To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration) =>
            Add(new TweenerCore<string, string, StringOptions>(getter, setter, endValue, duration, (a, b, t) =>
            {
                int n = Mathf.RoundToInt(b.Length * Mathf.Clamp01(t));
                return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : "");
            }));

        public static int KillAll(bool complete = false)
        {
            var all = tweens.Where(t => !t.killed).ToArray();
            foreach (var t in all)
                if (complete) t.Complete();
                else t.killed = true;
            tweens.Clear();
            return all.Length;
        }

        private class DOTweenComponent : MonoBehaviour
        {
            private void Update() => Step();

            private void OnDestroy() => tweens.Clear();
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete) t.Complete();
            t.killed = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.paused = true;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.paused = false;
            return t;
        }

        public static void Complete(this Tween t) => t.Complete();

        public static bool IsActive(this Tween t) => !t.killed;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            t.inSequence = true;
            s.items.Add((s.duration, t, null));
            s.duration += t.delay + t.duration * Math.Max(1, t.loops);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.items.Add((s.duration, null, callback));
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration, object target) =>
            DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, end, duration, Vector3.LerpUnclamped)).SetTarget(target);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration) =>
            DOTween.Add(new TweenerCore<Color, Color, ColorOptions>(() => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped)).SetTarget(target);

        /// <summary>
        /// snapping is ignored here and in DOMove in this stub, unlike DOTween, where true rounds
        /// the tweened values to whole numbers.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(() => target.localPosition, v => target.localPosition = v, endValue, duration, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(() => target.position, v => target.position = v, endValue, duration, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
            Vector(() => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration, target);

        public static Tweener DOFade(this TrailRenderer target, float endValue, float duration) =>
            DOTween.Add(new TweenerCore<Color, Color, ColorOptions>(() => target.material.color, c => target.material.color = c,
                new Color(target.material.color.r, target.material.color.g, target.material.color.b, endValue), duration, Color.LerpUnclamped)).SetTarget(target);
    }
}

namespace DG.Tweening.Core
{
    public abstract class ABSSequentiable
    {
    }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T1> _getter;
        private readonly DOSetter<T1> _setter;
        private readonly T2 _end;
        private readonly Func<T1, T2, float, T1> _lerp;
        private T1 _start;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 end, float duration, Func<T1, T2, float, T1> lerp)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            this.duration = duration;
            _lerp = lerp;
        }

        internal override void Begin() => _start = _getter();

        internal override void Apply(float time) => _setter(_lerp(_start, _end, duration <= 0f ? 1f : time / duration));
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct StringOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }
}
