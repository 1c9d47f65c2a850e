// Stand-in for the Supernova particle library: the emission patterns and modifiers that
// Toy_Blast/Code_Files/SuperNova_Particle_Effect.cs builds, written from those calls. Pulls are in
// pixels per 1/60 s frame gained each second, like the effect's speeds.
using System;
using Microsoft.Xna.Framework;
using Supernova.Particles2D.Modifiers;

namespace Supernova.Particles2D.Patterns
{
    /// <summary>Places particles at random inside a circle around the emit position.</summary>
    public class CircleEmissionPattern : IEmissionPattern
    {
        private readonly float radius;
        public CircleEmissionPattern(float radius) { this.radius = radius; }

        public Vector2 CalculateParticlePosition(Random random, Vector2 emitPosition)
        {
            double angle = random.NextDouble() * Math.PI * 2;
            float r = radius * (float)Math.Sqrt(random.NextDouble());
            return emitPosition + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * r;
        }
    }

    /// <summary>Places particles at random inside a width × height rectangle centred on the emit position.</summary>
    public class RectangleEmissionPattern : IEmissionPattern
    {
        private readonly float width, height;
        public RectangleEmissionPattern(float width, float height) { this.width = width; this.height = height; }

        public Vector2 CalculateParticlePosition(Random random, Vector2 emitPosition)
        {
            return emitPosition + new Vector2((float)(random.NextDouble() - 0.5) * width, (float)(random.NextDouble() - 0.5) * height);
        }
    }
}

namespace Supernova.Particles2D.Modifiers.Alpha
{
    /// <summary>Fades a particle from opaque at birth to clear at the end of its life.</summary>
    public class AlphaAgeTransform : IModifier
    {
        public void Update(float particleAge, double totalMilliseconds, double elapsedSeconds, Particle2D particle)
        {
            particle.Alpha = 1f - MathHelper.Clamp(particleAge, 0f, 1f);
        }
    }
}

namespace Supernova.Particles2D.Modifiers.Movement.Gravity
{
    /// <summary>Accelerates every particle in one direction, e.g. (0, 10) downwards.</summary>
    public class DirectionalPull : IModifier
    {
        public Vector2 Gravity { get; set; }

        public void Update(float particleAge, double totalMilliseconds, double elapsedSeconds, Particle2D particle)
        {
            particle.Velocity += Gravity * ParticleEffect2D.FrameRate * (float)elapsedSeconds;
        }
    }

    /// <summary>Accelerates particles towards Position, except those already within Radius of it.</summary>
    public class GravityPoint : IModifier
    {
        public float Strength { get; set; }
        public float Radius { get; set; }
        public Vector2 Position { get; set; }

        public void Update(float particleAge, double totalMilliseconds, double elapsedSeconds, Particle2D particle)
        {
            Vector2 toward = Position - particle.Position;
            float distance = toward.Length();
            if (distance <= Radius || distance <= 0f) return;
            particle.Velocity += toward / distance * Strength * ParticleEffect2D.FrameRate * (float)elapsedSeconds;
        }
    }
}
