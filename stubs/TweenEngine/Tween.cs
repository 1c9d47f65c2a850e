// Stand-in for the TweenEngine library: tweens, timelines and their manager, written from the
// game's call sites (Tween.to(..).target(..).ease(..).start(manager).setCallback(..), Timeline
// builders, TweenManager.killTarget). Values are read through the registered accessor when a tween
// begins (after its delay) and the exact target values are written when it completes.
using System;
using System.Collections.Generic;

namespace TweenEngine
{
    /// <summary>Common timing of tweens and timelines: delay, completion, kill and callback.</summary>
    public abstract class BaseTween : IBaseTween
    {
        internal float delay;
        internal bool finished, killed;
        internal TweenCallback callback;

        internal bool Done { get { return finished || killed; } }

        /// <summary>Runs dt seconds; once done returns the unused part of dt (0 while running).</summary>
        internal float Advance(float dt)
        {
            if (Done) return dt;
            if (delay > 0)
            {
                if (dt < delay) { delay -= dt; return 0; }
                dt -= delay;
                delay = 0;
            }
            float left = Run(dt);
            if (!finished || killed) return left;
            if (callback != null) callback.onEvent(TweenCallback.COMPLETE, this);
            return left;
        }

        /// <summary>Advances past the delay; sets finished and returns leftover time when complete.</summary>
        internal abstract float Run(float dt);

        /// <summary>Kills the tweens of target; returns true if nothing of this is left running.</summary>
        internal abstract bool KillTarget(object target);
    }

    public sealed class Tween : BaseTween
    {
        private const int MaxValues = 4;
        private static readonly Dictionary<Type, IBaseTweenAcessor> accessors = new Dictionary<Type, IBaseTweenAcessor>();

        private readonly IBaseAcessor subject;
        private readonly IBaseTweenAcessor accessor;
        private readonly int type;
        private readonly float duration;
        private readonly float[] targetValues = new float[MaxValues];
        private readonly List<float[]> waypoints = new List<float[]>();
        private int targetCount;
        private bool relative;
        /// <summary>
        /// Without a call to ease, this stub moves values linearly (easeNone), whereas the tween
        /// engine's own Tween.to starts every tween with quadratic in-out easing, so motion timing
        /// differs from the real library unless ease is set.
        /// </summary>
        private TweenEquation equation = TweenEquations.easeNone;
        private int repeats;
        private float repeatDelay;

        private bool begun;
        private int count, iteration;
        private float time;
        private float[] starts, ends;
        private readonly float[] buffer = new float[MaxValues];

        private Tween(IBaseAcessor target, int type, float duration)
        {
            subject = target;
            this.type = type;
            this.duration = Math.Max(0, duration);
            accessor = FindAccessor(target);
        }

        /// <summary>Tells which accessor reads and writes objects of type (and its subclasses).</summary>
        public static void registerAccessor(Type type, IBaseTweenAcessor accessor)
        {
            accessors[type] = accessor;
        }

        public static Tween to(IBaseAcessor target, int tweenType, float duration)
        {
            return new Tween(target, tweenType, duration);
        }

        public static Tween set(IBaseAcessor target, int tweenType)
        {
            return new Tween(target, tweenType, 0);
        }

        public Tween target(float v) { return SetTarget(false, v); }
        public Tween target(float v1, float v2) { return SetTarget(false, v1, v2); }
        public Tween targetRelative(float v) { return SetTarget(true, v); }

        public Tween ease(TweenEquation equation)
        {
            this.equation = equation ?? TweenEquations.easeNone;
            return this;
        }

        public Tween waypoint(float v1, float v2)
        {
            waypoints.Add(new[] { v1, v2 });
            return this;
        }

        /// <summary>Plays count more times after the first, alternating direction, waiting delay between plays.</summary>
        public Tween repeatYoyo(int count, float delay)
        {
            repeats = Math.Max(0, count);
            repeatDelay = Math.Max(0, delay);
            return this;
        }

        public Tween Delay(float seconds)
        {
            delay += Math.Max(0, seconds);
            return this;
        }

        public Tween start(TweenManager manager)
        {
            manager.Add(this);
            return this;
        }

        public Tween setCallback(TweenCallback callback)
        {
            this.callback = callback;
            return this;
        }

        private Tween SetTarget(bool isRelative, params float[] values)
        {
            relative = isRelative;
            targetCount = Math.Min(values.Length, MaxValues);
            Array.Copy(values, targetValues, targetCount);
            return this;
        }

        private static IBaseTweenAcessor FindAccessor(IBaseAcessor target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                if (accessors.TryGetValue(t, out IBaseTweenAcessor found)) return found;
            throw new InvalidOperationException("No tween accessor registered for " + target.GetType().FullName + "; call Tween.registerAccessor at start-up.");
        }

        private void Begin()
        {
            Array.Clear(buffer, 0, MaxValues);
            int read = accessor.getValues(subject, type, buffer);
            count = Math.Min(read > 0 ? read : targetCount, MaxValues);
            starts = new float[count];
            ends = new float[count];
            for (int i = 0; i < count; i++)
            {
                starts[i] = buffer[i];
                ends[i] = i >= targetCount ? starts[i] : relative ? starts[i] + targetValues[i] : targetValues[i];
            }
            begun = true;
        }

        internal override float Run(float dt)
        {
            if (!begun) Begin();
            time += dt;
            while (time >= duration)
            {
                if (iteration >= repeats)
                {
                    // Exact end values: callers compare them with ==.
                    Write(iteration % 2 == 0 ? ends : starts);
                    finished = true;
                    return time - duration;
                }
                time -= duration + repeatDelay;
                iteration++;
            }
            if (time < 0) return 0; // waiting between repeats
            float t = time / duration;
            if (iteration % 2 == 1) t = 1 - t;
            float e = equation.Compute(t);
            for (int i = 0; i < count; i++) buffer[i] = waypoints.Count == 0 ? starts[i] + (ends[i] - starts[i]) * e : PathValue(i, e);
            if (count > 0) accessor.setValues(subject, type, buffer);
            return 0;
        }

        private void Write(float[] values)
        {
            if (count == 0) return;
            Array.Copy(values, buffer, count);
            accessor.setValues(subject, type, buffer);
        }

        /// <summary>Catmull-Rom path from the start through the waypoints to the end, for value index i.</summary>
        private float PathValue(int i, float t)
        {
            int last = waypoints.Count + 1;
            float s = t * last;
            int seg = Math.Min(Math.Max((int)Math.Floor(s), 0), last - 1);
            float u = s - seg;
            float p0 = Point(seg - 1, i), p1 = Point(seg, i), p2 = Point(seg + 1, i), p3 = Point(seg + 2, i);
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
        }

        private float Point(int k, int i)
        {
            int last = waypoints.Count + 1;
            k = Math.Min(Math.Max(k, 0), last);
            if (k == 0) return starts[i];
            if (k == last) return ends[i];
            float[] w = waypoints[k - 1];
            return i < w.Length ? w[i] : starts[i];
        }

        internal override bool KillTarget(object target)
        {
            if (ReferenceEquals(subject, target)) killed = true;
            return killed;
        }
    }

    /// <summary>Runs tweens one after another (sequence) or together (parallel).</summary>
    public sealed class Timeline : BaseTween
    {
        private readonly bool sequence;
        private readonly List<BaseTween> children = new List<BaseTween>();
        private Timeline parent;
        private Timeline building; // the open group that push/begin/end act on (root only)
        private int index;

        private Timeline(bool sequence)
        {
            this.sequence = sequence;
            building = this;
        }

        public static Timeline createSequence() { return new Timeline(true); }
        public static Timeline createParallel() { return new Timeline(false); }

        public Timeline beginSequence() { return Open(new Timeline(true)); }
        public Timeline beginParallel() { return Open(new Timeline(false)); }

        public Timeline push(Tween tween)
        {
            building.children.Add(tween);
            return this;
        }

        public Timeline end()
        {
            if (building.parent != null) building = building.parent;
            return this;
        }

        public Timeline Delay(float seconds)
        {
            delay += Math.Max(0, seconds);
            return this;
        }

        public Timeline start(TweenManager manager)
        {
            manager.Add(this);
            return this;
        }

        public Timeline setCallback(TweenCallback callback)
        {
            this.callback = callback;
            return this;
        }

        private Timeline Open(Timeline group)
        {
            group.parent = building;
            building.children.Add(group);
            building = group;
            return this;
        }

        internal override float Run(float dt)
        {
            if (sequence)
            {
                for (; index < children.Count; index++)
                {
                    dt = children[index].Advance(dt);
                    if (!children[index].Done) return 0;
                }
                finished = true;
                return dt;
            }
            float left = dt;
            bool all = true;
            foreach (BaseTween child in children)
            {
                float l = child.Advance(dt);
                if (child.Done) left = Math.Min(left, l); else all = false;
            }
            if (!all) return 0;
            finished = true;
            return left;
        }

        internal override bool KillTarget(object target)
        {
            bool anyLeft = false;
            foreach (BaseTween child in children)
                if (!child.KillTarget(target)) anyLeft = true;
            if (children.Count > 0 && !anyLeft) killed = true;
            return killed;
        }
    }

    /// <summary>Holds the running tweens and timelines and advances them each frame.</summary>
    public class TweenManager
    {
        private readonly List<BaseTween> running = new List<BaseTween>();

        internal void Add(BaseTween tween)
        {
            if (!running.Contains(tween)) running.Add(tween);
        }

        /// <summary>Advances everything by seconds; callbacks may start or kill tweens meanwhile.</summary>
        public void update(float seconds)
        {
            foreach (BaseTween tween in running.ToArray()) tween.Advance(seconds);
            running.RemoveAll(t => t.Done);
        }

        /// <summary>Stops target's tweens, also inside timelines, without callbacks; other objects are ignored.</summary>
        public void killTarget(object target)
        {
            if (target == null) return;
            foreach (BaseTween tween in running) tween.KillTarget(target);
            running.RemoveAll(t => t.killed);
        }
    }
}
