// Stands in for DOTween (DG.Tweening): the shortcuts and settings the game calls. Tweens move their value over their
// duration on the engine's frames (EngineHost.Run steps them after the coroutines, before physics and LateUpdate).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InExpo, OutExpo, InOutExpo, InBack, OutBack, InOutBack, Flash, InFlash, OutFlash, InOutFlash
    }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased, started, killed;
        internal TweenCallback onComplete, onUpdate;
        internal abstract void Begin();
        internal abstract void Apply(float e);
        internal abstract float Distance();
    }
    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }
        internal static void Clear() => tweens.Clear();

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !Equals(t.target, target)) continue;
                n++;
                if (complete) Finish(t, true); else t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && !o) { t.killed = true; continue; }
                if (!t.started)
                {
                    t.started = true;
                    t.Begin();
                    if (t.speedBased) t.duration = t.duration > 0f ? t.Distance() / t.duration : 0f;
                }
                t.elapsed += dt;
                if (t.elapsed >= t.duration) { Finish(t, false); continue; }
                t.Apply(Eases.Evaluate(t.ease, t.elapsed / t.duration));
                Callback(t.onUpdate);
            }
            tweens.RemoveAll(t => t.killed);
        }

        static void Finish(Tween t, bool killing)
        {
            if (!t.started) { t.started = true; t.Begin(); }
            t.Apply(1f);
            t.killed = true;
            if (!killing) Callback(t.onUpdate);
            Callback(t.onComplete);
        }
        static void Callback(TweenCallback c)
        {
            try { c?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    static class Eases
    {
        const float S = 1.70158f;
        internal static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: case Ease.Unset: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
                case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t == 0f || t == 1f) return t;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InBack: return t * t * ((S + 1f) * t - S);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((S + 1f) * u + S) + 1f; }
                case Ease.InOutBack:
                {
                    float s = S * 1.525f, u = t * 2f;
                    if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
                    u -= 2f;
                    return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                }
                default: return t; // Linear and the Flash family (with no flashes set, a straight run)
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }

        // Turns the target to face its direction of travel (about z, the 2D way).
        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            t.plugOptions.lookAhead = lookAhead;
            Transform tr = (Transform)t.target;
            Action<Vector3> set = t.setter;
            t.setter = v =>
            {
                Vector3 d = v - tr.position;
                set(v);
                if (d.magnitude > 1e-6f) tr.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
            };
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => Vector3.LerpUnclamped(a, b, t);
        static float Lerp(float a, float b, float t) => a + (b - a) * t;

        internal static TweenerCore<T1, T2, TO> To<T1, T2, TO>(object target, Func<T1> get, Action<T1> set, T2 end, float duration,
            Func<T1, T2, float, T1> lerp, Func<T1, T2, float> distance) where TO : struct =>
            DOTween.Add(new TweenerCore<T1, T2, TO> { target = target, getter = get, setter = set, endValue = end, duration = duration, lerp = lerp, distance = distance });

        static TweenerCore<Vector3, Vector3, VectorOptions> V(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            To<Vector3, Vector3, VectorOptions>(target, get, set, end, duration, Lerp, Vector3.Distance);
        internal static TweenerCore<float, float, FloatOptions> F(object target, Func<float> get, Action<float> set, float end, float duration) =>
            To<float, float, FloatOptions>(target, get, set, end, duration, Lerp, (a, b) => Math.Abs(b - a));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, float endValue, float duration) => DOScale(t, new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, Vector3 endValue, float duration) => V(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOScaleX(this Transform t, float endValue, float duration) =>
            F(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue, duration);
        /// <summary>
        /// snapping is accepted but ignored here and in the float move shortcuts below, while
        /// DOTween rounds the moved values to whole numbers when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V(t, () => t.position, v => t.position = v, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            F(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            F(t, () => t.localPosition.x, x => t.localPosition.x = x, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            F(t, () => t.localPosition.y, y => t.localPosition.y = y, endValue, duration);

        // The path runs from the current position through the waypoints; CatmullRom is walked as straight segments.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            TweenerCore<Vector3, Path, PathOptions> tw = To<Vector3, Path, PathOptions>(t, () => t.position, v => t.position = v, new Path(pathType, path),
                duration, (start, p, e) => p.Evaluate(start, e), (start, p) => p.Length(start));
            tw.plugOptions.mode = pathMode;
            return tw;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration) =>
            ShortcutExtensions.F(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration) =>
            ShortcutExtensions.F(target, () => target.fillAmount, a => target.fillAmount = a, Mathf.Clamp01(endValue), duration);
    }

    public static class DOTweenModuleSprite
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this SpriteRenderer target, float endValue, float duration) =>
            ShortcutExtensions.F(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal Func<T1> getter;
        internal Action<T1> setter;
        internal T2 endValue;
        internal T1 startValue;
        internal Func<T1, T2, float, T1> lerp;
        internal Func<T1, T2, float> distance;
        public TPlugOptions plugOptions;
        internal override void Begin() => startValue = getter();
        internal override void Apply(float e) => setter(lerp(startValue, endValue, e));
        internal override float Distance() => distance(startValue, endValue);
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
    public struct FloatOptions { }
    public struct PathOptions { public PathMode mode; public float lookAhead; }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        public readonly PathType type;
        public readonly Vector3[] wps;
        public Path(PathType type, Vector3[] wps) { this.type = type; this.wps = wps ?? new Vector3[0]; }

        internal float Length(Vector3 start)
        {
            float l = 0f;
            Vector3 a = start;
            foreach (Vector3 b in wps) { l += Vector3.Distance(a, b); a = b; }
            return l;
        }
        internal Vector3 Evaluate(Vector3 start, float e)
        {
            float left = Mathf.Clamp01(e) * Length(start);
            Vector3 a = start;
            foreach (Vector3 b in wps)
            {
                float d = Vector3.Distance(a, b);
                if (left <= d && d > 0f) return Vector3.Lerp(a, b, left / d);
                left -= d;
                a = b;
            }
            return a;
        }
    }
}
