// Replacement for the tween library (DG.Tweening), not the library itself: only what src/ calls.
// Tweens run with game time through one hidden updater object kept across scene loads, ease out
// (quadratic) and land exactly on the end value; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal bool killed;

        internal void Kill() => killed = true;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.position.x;
            return TweenUpdater.Add(target, duration, k => { Vector3 p = target.position; p.x = Lerp(from, endValue, k); target.position = p; });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            return TweenUpdater.Add(target, duration, k => target.localPosition.x = Lerp(from, endValue, k));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenUpdater.Add(target, duration, k => target.localScale = Lerp(from, Vector3.one * endValue, k));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return TweenUpdater.Add(target, duration, k => target.alpha = Lerp(from, endValue, k));
        }

        // Exact at both ends.
        internal static float Lerp(float a, float b, float k) => a * (1 - k) + b * k;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float k) => new Vector3(Lerp(a.x, b.x, k), Lerp(a.y, b.y, k), Lerp(a.z, b.z, k));
    }

    class TweenUpdater : MonoBehaviour
    {
        static TweenUpdater instance;
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Object target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                instance = go.AddComponent<TweenUpdater>();
                DontDestroyOnLoad(go);
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed || t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(k * (2 - k));
                if (k >= 1) tweens.Remove(t);
            }
        }
    }

    /// <summary>A tween set up in the inspector: which property, its end value and duration.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { LocalMove, LocalRotate, Scale }

        /// <summary>
        /// Unlike DOTween's component, which plays on its own at start by default, this one moves
        /// nothing until DOPlay or DORestart is called.
        /// </summary>
        public AnimationType animationType;
        public Vector3 endValue;
        public float duration = 1f;
        bool hasStart;
        Vector3 startPosition, startScale;
        Quaternion startRotation;
        Tweener tween;

        // Plays from where the object stands.
        public void DOPlay()
        {
            Transform t = transform;
            if (!hasStart)
            {
                hasStart = true;
                startPosition = t.localPosition;
                startRotation = t.localRotation;
                startScale = t.localScale;
            }
            // Each call kills the running tween and starts a new one from the current values, so a
            // finished animation plays again. In DOTween, DOPlay resumes the existing tween and
            // does not restart one that has completed.
            tween?.Kill();
            Vector3 position = t.localPosition, scale = t.localScale;
            Quaternion rotation = t.localRotation, to = Quaternion.Euler(endValue);
            if (animationType == AnimationType.LocalMove)
                tween = TweenUpdater.Add(t, duration, k => t.localPosition = ShortcutExtensions.Lerp(position, endValue, k));
            else if (animationType == AnimationType.Scale)
                tween = TweenUpdater.Add(t, duration, k => t.localScale = ShortcutExtensions.Lerp(scale, endValue, k));
            else
                tween = TweenUpdater.Add(t, duration, k => t.localRotation = Nlerp(rotation, to, k));
        }

        // Puts the start values back and stops.
        public void DORewind()
        {
            tween?.Kill();
            if (!hasStart) return;
            transform.localPosition = startPosition;
            transform.localRotation = startRotation;
            transform.localScale = startScale;
        }

        public void DORestart()
        {
            DORewind();
            DOPlay();
        }

        static Quaternion Nlerp(Quaternion a, Quaternion b, float k)
        {
            if (k >= 1) return b;
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x * (1 - k) + b.x * k * sign, a.y * (1 - k) + b.y * k * sign, a.z * (1 - k) + b.z * k * sign, a.w * (1 - k) + b.w * k * sign);
            float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
    }

    /// <summary>Moves the object through its waypoints (world positions) over the duration.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>
        /// This path also waits for DOPlay, whereas DOTween's path component plays at start by
        /// default.
        /// </summary>
        public Vector3[] wayPoints = new Vector3[0];
        public float duration = 1f;

        public void DOPlay()
        {
            Transform t = transform;
            var points = new List<Vector3> { t.position };
            points.AddRange(wayPoints);
            float total = 0;
            for (int i = 1; i < points.Count; i++) total += (points[i] - points[i - 1]).magnitude;
            TweenUpdater.Add(t, duration, k => t.position = PointAt(points, total * k, k >= 1));
        }

        static Vector3 PointAt(List<Vector3> points, float distance, bool end)
        {
            for (int i = 1; i < points.Count && !end; i++)
            {
                float length = (points[i] - points[i - 1]).magnitude;
                if (distance <= length) return ShortcutExtensions.Lerp(points[i - 1], points[i], length == 0 ? 1 : distance / length);
                distance -= length;
            }
            return points[points.Count - 1];
        }
    }
}
