// Stand-in for the Supernova particle library: the particle, the effect and its builder, written
// from the one user (Toy_Blast/Code_Files/SuperNova_Particle_Effect.cs) and the IModifier /
// IEmissionPattern interfaces in src/Supernova. Speeds and pulls are in pixels per 1/60 s frame,
// scale ranges are percentages, life is in milliseconds.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Supernova.Particles2D.Modifiers;
using Supernova.Particles2D.Patterns;

namespace Supernova.Particles2D
{
    /// <summary>One live particle; modifiers change its velocity, alpha and so on.</summary>
    public class Particle2D
    {
        public Vector2 Position;
        public Vector2 Velocity; // pixels per second
        public Color Colour = Color.White;
        public float Alpha = 1f;
        public float Scale = 1f;
        public Texture2D Texture;
        internal double LaunchMs;
    }

    /// <summary>Builds a ParticleEffect2D: Initialize(..).Set..().AddTexture(..).AddModifier(..).Create().</summary>
    public sealed class ParticleEffect2DFactory
    {
        private readonly ParticleEffect2D effect;

        private ParticleEffect2DFactory(int maxParticles, int lifeMs)
        {
            effect = new ParticleEffect2D(maxParticles, lifeMs);
        }

        public static ParticleEffect2DFactory Initialize(int maxParticles, int lifeMs)
        {
            return new ParticleEffect2DFactory(maxParticles, lifeMs);
        }

        public ParticleEffect2DFactory SetMaxParticleSpeed(float speed) { effect.maxSpeed = speed; return this; }
        public ParticleEffect2DFactory SetScaleRange(Point percent) { effect.scaleRange = percent; return this; }
        public ParticleEffect2DFactory SetEmitAmount(int amount) { effect.emitAmount = amount; return this; }
        public ParticleEffect2DFactory SetEmissionPattern(IEmissionPattern pattern) { effect.pattern = pattern; return this; }
        public ParticleEffect2DFactory AddTexture(params Texture2D[] textures) { effect.textures.AddRange(textures); return this; }
        public ParticleEffect2DFactory IsRandomTexture(bool random) { effect.randomTexture = random; return this; }
        public ParticleEffect2DFactory AddModifier(IModifier modifier) { effect.modifiers.Add(modifier); return this; }
        public ParticleEffect2D Create() { return effect; }
    }

    /// <summary>A burst of particles: Emit places them, Update moves and expires them, Draw draws them.</summary>
    public class ParticleEffect2D
    {
        internal const float FrameRate = 60f;
        private static readonly Random random = new Random();

        private readonly int maxParticles;
        private readonly double lifeMs;
        internal float maxSpeed;
        internal Point scaleRange = new Point(100, 100);
        internal int emitAmount = 1;
        internal IEmissionPattern pattern;
        internal bool randomTexture = true;
        internal readonly List<Texture2D> textures = new List<Texture2D>();
        internal readonly List<IModifier> modifiers = new List<IModifier>();
        private readonly List<Particle2D> live = new List<Particle2D>();

        internal ParticleEffect2D(int maxParticles, int lifeMs)
        {
            this.maxParticles = maxParticles;
            this.lifeMs = Math.Max(1, lifeMs);
        }

        public int ActiveParticleCount { get { return live.Count; } }

        /// <summary>Launches up to the emit amount (never more than the maximum alive) at position.</summary>
        public void Emit(float totalMilliseconds, Vector2 position, bool randomColour)
        {
            int amount = Math.Min(emitAmount, maxParticles - live.Count);
            for (int i = 0; i < amount; i++)
            {
                double angle = random.NextDouble() * Math.PI * 2;
                float speed = (float)random.NextDouble() * maxSpeed * FrameRate;
                int low = Math.Min(scaleRange.X, scaleRange.Y), high = Math.Max(scaleRange.X, scaleRange.Y);
                Particle2D p = new Particle2D
                {
                    Position = pattern != null ? pattern.CalculateParticlePosition(random, position) : position,
                    Velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * speed,
                    Scale = random.Next(low, high + 1) / 100f,
                    LaunchMs = totalMilliseconds,
                };
                if (textures.Count > 0)
                    p.Texture = textures[randomTexture ? random.Next(textures.Count) : i % textures.Count];
                if (randomColour)
                    p.Colour = new Color(random.Next(96, 256), random.Next(96, 256), random.Next(96, 256));
                live.Add(p);
            }
        }

        /// <summary>Expires particles past their life, applies the modifiers, then moves them.</summary>
        public void Update(float totalMilliseconds, float elapsedSeconds)
        {
            for (int i = live.Count - 1; i >= 0; i--)
            {
                Particle2D p = live[i];
                float age = (float)((totalMilliseconds - p.LaunchMs) / lifeMs);
                if (age >= 1f) { live.RemoveAt(i); continue; }
                foreach (IModifier modifier in modifiers)
                    modifier.Update(Math.Max(0f, age), totalMilliseconds, elapsedSeconds, p);
                p.Position += p.Velocity * elapsedSeconds;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Draw(spriteBatch, Vector2.Zero);
        }

        /// <summary>Draws every live particle shifted by offset; the batch is already begun.</summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            foreach (Particle2D p in live)
            {
                if (p.Texture == null) continue;
                Vector2 origin = new Vector2(p.Texture.Width / 2f, p.Texture.Height / 2f);
                spriteBatch.Draw(p.Texture, p.Position + offset, null, p.Colour * MathHelper.Clamp(p.Alpha, 0f, 1f),
                    0f, origin, p.Scale, SpriteEffects.None, 0f);
            }
        }
    }
}
