// Small working replacement for the DOTween tween library, which no registry serves here: the
// calls the scripts make (DOMove, DOScale, DOPath along a Catmull-Rom curve, DOKill, OnComplete,
// SetLoops), advanced by the engine stand-in's frames in scaled time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal bool killed;
        internal Func<float, Vector3> evaluate;
        internal Action<Vector3> apply;
        internal TweenCallback onComplete;

        /// <summary>Runs once, when the last loop ends.</summary>
        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>-1 repeats until DOKill.</summary>
        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            // Progress here is linear in time, and the same holds for DOScale and DOPath. DOTween
            // instead eases new tweens with its default ease, OutQuad.
            return TweenManager.Add(target, duration, t => Vector3.Lerp(start, endValue, t), v => target.position = v);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = target.localScale, end = Vector3.one * endValue;
            return TweenManager.Add(target, duration, t => Vector3.Lerp(start, end, t), v => target.localScale = v);
        }

        /// <summary>Moves at a steady speed through the points, starting from where the object is.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var points = new List<Vector3> { target.position };
            points.AddRange(path);
            // pathMode and resolution are ignored, and every curve is measured with a fixed 16
            // samples per segment. In DOTween, resolution sets how finely a curved path is
            // subdivided.
            var curve = new Path(points.ToArray(), pathType == PathType.CatmullRom);
            return TweenManager.Add(target, duration, curve.Point, v => target.position = v);
        }

        /// <summary>
        /// DOTween's DOKill has a complete argument that this version lacks. A tween killed here
        /// never jumps to its end value and never calls OnComplete.
        /// </summary>
        public static int DOKill(this Transform target) => TweenManager.Kill(target);
    }
}

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        static readonly List<Tween> _tweens = new List<Tween>();

        internal static Tweener Add(Transform target, float duration, Func<float, Vector3> evaluate, Action<Vector3> apply)
        {
            var tween = new Tweener { target = target, duration = duration, evaluate = evaluate, apply = apply };
            _tweens.Add(tween);
            return tween;
        }

        internal static int Kill(Transform target)
        {
            int count = 0;
            foreach (Tween tween in _tweens)
            {
                if (!tween.killed && ReferenceEquals(tween.target, target))
                {
                    tween.killed = true;
                    count++;
                }
            }
            return count;
        }

        internal static void Clear() { _tweens.Clear(); }

        internal static void Update(float dt)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.killed) continue;
                if (tween.target == null)
                {
                    tween.killed = true;
                    continue;
                }
                tween.elapsed += dt;
                bool ended = tween.elapsed >= tween.duration;
                tween.apply(tween.evaluate(ended ? 1f : tween.elapsed / tween.duration));
                if (!ended) continue;
                if (tween.loops < 0 || ++tween.loopsDone < tween.loops)
                {
                    tween.elapsed = tween.duration > 0 ? tween.elapsed - tween.duration : 0;
                    continue;
                }
                tween.killed = true;
                try
                {
                    tween.onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }
            _tweens.RemoveAll(t => t.killed);
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>A curve through waypoints, measured so that it can be walked at a steady speed.</summary>
    internal class Path
    {
        const int Samples = 16;
        readonly Vector3[] _points;
        readonly bool _catmullRom;
        readonly float[] _lengths;

        internal Path(Vector3[] points, bool catmullRom)
        {
            _points = points;
            _catmullRom = catmullRom;
            int count = Math.Max(1, (points.Length - 1) * Samples);
            _lengths = new float[count + 1];
            Vector3 previous = At(0);
            for (int i = 1; i <= count; i++)
            {
                Vector3 p = At((float)i / Samples);
                _lengths[i] = _lengths[i - 1] + (p - previous).magnitude;
                previous = p;
            }
        }

        /// <summary>The point at a share (0 to 1) of the whole length.</summary>
        internal Vector3 Point(float share)
        {
            float total = _lengths[_lengths.Length - 1];
            if (total <= 0) return At(share * (_points.Length - 1));
            float wanted = Math.Clamp(share, 0f, 1f) * total;
            int i = Array.BinarySearch(_lengths, wanted);
            if (i < 0) i = ~i;
            if (i == 0) return At(0);
            i = Math.Min(i, _lengths.Length - 1);
            float span = _lengths[i] - _lengths[i - 1];
            float f = span > 0 ? (wanted - _lengths[i - 1]) / span : 0;
            return At((i - 1 + f) / Samples);
        }

        /// <summary>The point at a curve parameter: segment index plus the share of that segment.</summary>
        Vector3 At(float u)
        {
            if (_points.Length == 1) return _points[0];
            int seg = Math.Clamp((int)u, 0, _points.Length - 2);
            float t = Math.Clamp(u - seg, 0f, 1f);
            Vector3 p1 = _points[seg], p2 = _points[seg + 1];
            if (!_catmullRom) return Vector3.Lerp(p1, p2, t);
            Vector3 p0 = seg > 0 ? _points[seg - 1] : p1;
            Vector3 p3 = seg + 2 < _points.Length ? _points[seg + 2] : p2;
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
