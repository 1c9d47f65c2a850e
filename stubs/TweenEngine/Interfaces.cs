// Stand-in for the TweenEngine library: the interfaces, callback base and easing equations,
// written from the game's call sites (src/TweenAccesors, Merge_Power_Action.OnComplete).
using System;

namespace TweenEngine
{
    /// <summary>Marker for objects that can be tweened (TweenObject, TweenTexture2D).</summary>
    public interface IBaseAcessor { }

    /// <summary>Reads and writes a target's values for a tween-type code; buffers hold at least 3 floats.</summary>
    public interface IBaseTweenAcessor
    {
        int getValues(IBaseAcessor target, int tweenType, float[] returnValues);
        void setValues(IBaseAcessor target, int tweenType, float[] newValues);
    }

    /// <summary>A tween or a timeline, as handed to a callback.</summary>
    public interface IBaseTween { }

    /// <summary>Told when a tween or timeline it is set on completes.</summary>
    public abstract class TweenCallback
    {
        public const int COMPLETE = 8;
        public abstract void onEvent(int type, IBaseTween source);
    }

    /// <summary>An easing curve mapping progress 0..1 to eased progress (0 and 1 map to themselves).</summary>
    public sealed class TweenEquation
    {
        private readonly Func<float, float> curve;
        internal TweenEquation(Func<float, float> curve) { this.curve = curve; }
        internal float Compute(float t) { return curve(t); }
    }

    /// <summary>The easing curves the game uses (Penner's equations).</summary>
    public static class TweenEquations
    {
        private const float Back = 1.70158f;
        private const float TwoPi = (float)(Math.PI * 2);

        public static readonly TweenEquation easeNone = new TweenEquation(t => t);

        public static readonly TweenEquation easeOutCubic = new TweenEquation(t => { t -= 1; return t * t * t + 1; });

        public static readonly TweenEquation easeInBack = new TweenEquation(t => t * t * ((Back + 1) * t - Back));

        public static readonly TweenEquation easeOutBack = new TweenEquation(t => { t -= 1; return t * t * ((Back + 1) * t + Back) + 1; });

        public static readonly TweenEquation easeInOutBack = new TweenEquation(t =>
        {
            const float s = Back * 1.525f;
            t *= 2;
            if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
            t -= 2;
            return 0.5f * (t * t * ((s + 1) * t + s) + 2);
        });

        public static readonly TweenEquation easeOutElastic = new TweenEquation(t =>
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            const float p = 0.3f, s = p / 4;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - s) * TwoPi / p)) + 1;
        });

        public static readonly TweenEquation easeInOutElastic = new TweenEquation(t =>
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            const float p = 0.45f, s = p / 4;
            t = t * 2 - 1;
            double wave = Math.Sin((t - s) * TwoPi / p);
            if (t < 0) return (float)(-0.5 * Math.Pow(2, 10 * t) * wave);
            return (float)(0.5 * Math.Pow(2, -10 * t) * wave) + 1;
        });

        public static readonly TweenEquation easeOutBounce = new TweenEquation(t =>
        {
            const float k = 7.5625f, d = 2.75f;
            if (t < 1 / d) return k * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
            t -= 2.625f / d;
            return k * t * t + 0.984375f;
        });
    }
}
