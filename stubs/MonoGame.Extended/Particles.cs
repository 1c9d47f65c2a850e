// Stands in for MonoGame.Extended.Particles: an effect of emitters that release particles on a profile when triggered,
// move and age them, apply modifiers, and draw them through SpriteBatch.Draw(effect).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Extended.Particles.Modifiers;
using MonoGame.Extended.Particles.Profiles;
using MonoGame.Extended.TextureAtlases;

namespace MonoGame.Extended.Particles
{
    internal class Particle
    {
        public Vector2 Position, Velocity;
        public float Rotation, Scale, Opacity = 1f, Elapsed, Age; // Age: Elapsed / life span, 0..1
    }

    public class ParticleReleaseParameters
    {
        public Range<int> Quantity { get; set; } = 1;
        public Range<float> Speed { get; set; } = new Range<float>(0f, 100f);
        public Range<float> Rotation { get; set; } = new Range<float>(-MathHelper.Pi, MathHelper.Pi);
        public Range<float> Scale { get; set; } = 1f;
    }

    public class ParticleEmitter
    {
        internal static readonly Random Random = new Random();
        internal readonly List<Particle> Particles = new List<Particle>();

        internal readonly TextureRegion2D TextureRegion;
        internal readonly int Capacity;
        internal readonly TimeSpan LifeSpan;
        internal readonly Profile Profile;
        public ParticleReleaseParameters Parameters { get; set; } = new ParticleReleaseParameters();
        public List<Modifier> Modifiers { get; } = new List<Modifier>();

        public ParticleEmitter(TextureRegion2D textureRegion, int capacity, TimeSpan lifeSpan, Profile profile)
        { TextureRegion = textureRegion; Capacity = capacity; LifeSpan = lifeSpan; Profile = profile; }

        static float Between(Range<float> r) => r.Min + (float)Random.NextDouble() * (r.Max - r.Min);

        internal void Trigger(Vector2 position)
        {
            var q = Parameters.Quantity;
            int count = Math.Min(Random.Next(Math.Min(q.Min, q.Max), Math.Max(q.Min, q.Max) + 1), Capacity - Particles.Count);
            for (int i = 0; i < count; i++)
            {
                Profile.GetOffsetAndHeading(Random, out var offset, out var heading);
                Particles.Add(new Particle
                {
                    Position = position + offset,
                    Velocity = heading * Between(Parameters.Speed),
                    Rotation = Between(Parameters.Rotation),
                    Scale = Between(Parameters.Scale)
                });
            }
        }

        internal void Update(float seconds)
        {
            float life = (float)LifeSpan.TotalSeconds;
            Particles.RemoveAll(p =>
            {
                p.Elapsed += seconds;
                if (p.Elapsed >= life) return true;
                p.Age = life > 0 ? p.Elapsed / life : 1f;
                p.Position += p.Velocity * seconds;
                foreach (var m in Modifiers) m.Update(seconds, p);
                return false;
            });
        }
    }

    public class ParticleEffect
    {
        readonly bool autoTrigger;
        public Vector2 Position { get; set; }
        public List<ParticleEmitter> Emitters { get; set; } = new List<ParticleEmitter>();

        public ParticleEffect(string name = null, bool autoTrigger = true) { this.autoTrigger = autoTrigger; } // name is unused

        public int ActiveParticles { get { int n = 0; foreach (var e in Emitters) n += e.Particles.Count; return n; } }

        public void Trigger() { foreach (var e in Emitters) e.Trigger(Position); }

        public void Update(float elapsedSeconds)
        {
            if (autoTrigger) Trigger();
            foreach (var e in Emitters) e.Update(elapsedSeconds);
        }
    }

    public static class ParticleExtensions
    {
        /// <summary>
        /// Each particle is tinted white times its opacity and drawn at layer depth 0; the
        /// library's Draw uses each particle's own colour and layer depth.
        /// </summary>
        public static void Draw(this SpriteBatch spriteBatch, ParticleEffect effect)
        {
            foreach (var e in effect.Emitters)
            {
                var region = e.TextureRegion;
                var origin = new Vector2(region.Bounds.Width / 2f, region.Bounds.Height / 2f);
                foreach (var p in e.Particles)
                    spriteBatch.Draw(region.Texture, p.Position, region.Bounds, Color.White * p.Opacity, p.Rotation, origin, p.Scale, SpriteEffects.None, 0f);
            }
        }
    }
}

namespace MonoGame.Extended.Particles.Profiles
{
    public abstract class Profile
    {
        public enum CircleRadiation { None, In, Out, Edge }

        // offset from the effect's position, and a unit heading
        internal abstract void GetOffsetAndHeading(Random random, out Vector2 offset, out Vector2 heading);

        public static Profile Circle(float radius, CircleRadiation radiate) => new CircleProfile { Radius = radius, Radiate = radiate };

        sealed class CircleProfile : Profile
        {
            public float Radius;
            public CircleRadiation Radiate;

            internal override void GetOffsetAndHeading(Random random, out Vector2 offset, out Vector2 heading)
            {
                float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
                var unit = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
                float r = Radiate == CircleRadiation.Edge ? Radius : Radius * (float)Math.Sqrt(random.NextDouble());
                offset = unit * r;
                if (Radiate == CircleRadiation.None)
                {
                    float h = (float)(random.NextDouble() * MathHelper.TwoPi);
                    heading = new Vector2((float)Math.Cos(h), (float)Math.Sin(h));
                }
                else heading = Radiate == CircleRadiation.In ? -unit : unit;
            }
        }
    }
}

namespace MonoGame.Extended.Particles.Modifiers
{
    using Interpolator = MonoGame.Extended.Particles.Modifiers.Interpolators.Interpolator;

    public abstract class Modifier
    {
        internal abstract void Update(float elapsedSeconds, Particle particle);
    }

    public class AgeModifier : Modifier
    {
        public List<Interpolator> Interpolators { get; } = new List<Interpolator>();
        internal override void Update(float elapsedSeconds, Particle particle) { foreach (var i in Interpolators) i.Update(particle.Age, particle); }
    }

    public class RotationModifier : Modifier
    {
        public float RotationRate { get; set; }
        internal override void Update(float elapsedSeconds, Particle particle) => particle.Rotation += RotationRate * elapsedSeconds;
    }

    public class LinearGravityModifier : Modifier
    {
        public Vector2 Direction { get; set; }
        public float Strength { get; set; }
        internal override void Update(float elapsedSeconds, Particle particle) => particle.Velocity += Direction * Strength * elapsedSeconds;
    }
}

namespace MonoGame.Extended.Particles.Modifiers.Interpolators
{
    public abstract class Interpolator
    {
        internal abstract void Update(float amount, Particle particle);
    }

    public class OpacityInterpolator : Interpolator
    {
        public float StartValue { get; set; }
        public float EndValue { get; set; }
        internal override void Update(float amount, Particle particle) => particle.Opacity = StartValue + (EndValue - StartValue) * amount;
    }
}
