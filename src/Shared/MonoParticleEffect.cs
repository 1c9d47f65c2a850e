/*
 * Plays a one-shot particle burst with MonoGame.Extended and reports when it has died out. Each
 * constructor first sets a position, either a given point or the centre of a board cell. It then
 * picks a preset by effect name, builds the effect into the shared field and fires it once. Every
 * preset fades particles from full opacity to none over their lifespan, spins them and pulls them
 * downward. The presets differ in particle count, lifespan, spawn radius, speed and size. The
 * owner calls Update each frame until it returns true, and calls Draw inside its own sprite batch.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using MonoGame.Extended.Particles;


namespace Shared
{
    class MonoParticleEffect : StaticThing
    {
        /// <summary>
        /// Built by exactly one preset method per constructor. A name no switch case matches leaves
        /// this null, and the Trigger call then throws.
        /// </summary>
        MonoGame.Extended.Particles.ParticleEffect effect;
        Vector2 position;

        /// <summary>
        /// frame_name is read only by the "same" case, as a key into GamePlay._sprites.
        /// </summary>
        public MonoParticleEffect(string effect_name, Vector2 pos, string frame_name = "")
        {
            position = pos;
            switch (effect_name)
            {
                case "rect":
                    ParticleInit(new MonoGame.Extended.TextureAtlases.TextureRegion2D(LevelPage.star[0]));                    
                    break;
                case "star":
                    ParticleStar(new MonoGame.Extended.TextureAtlases.TextureRegion2D(LevelPage.star[0]));
                    break;
                // Here the block names all get the star burst with the star texture. The
                // row/column constructor instead uses per-block textures.
                case "Move_Block1":
                case "Move_Block2":
                case "Move_Block3":
                case "Move_Block4":
                case "Move_Block5":
                case "Move_Block6":
                case "Move_Block_Crystal1":
                case "Move_Block_Crystal2":
                case "Move_Block_Crystal3":
                case "Move_Block_Crystal4":
                case "Move_Block_Crystal5":
                case "Move_Block_Crystal6":
                    ParticleStar(new MonoGame.Extended.TextureAtlases.TextureRegion2D(LevelPage.star[0]));
                    break;
                case "same":
                    // Cuts the region from LevelPage texture 13 using the frame's _source
                    // rectangle, so the particles show that one sprite.
                    ParticleInitSame(new MonoGame.Extended.TextureAtlases.TextureRegion2D(LevelPage.Instance._textures[13], Toy_Blast.GamePlay._sprites[frame_name]._source));
                    break;
            }

            // The burst exists only after this call. Without it ActiveParticles would stay 0 and
            // Update would report done at once.
            effect.Trigger();
        }

        public MonoParticleEffect(string effect_name, int row, int col)
        {
            // Centre of cell (row, col). Example: leftGap 20, imageWidth 80 and col 2 give X = 20
            // + 160 + 40 = 220, and Y is built the same way from upperGap and imageHeight.
            position = new Vector2(Toy_Blast.GamePlay.leftGap + col * Toy_Blast.GamePlay.imageWidth + Toy_Blast.GamePlay.imageWidth / 2, Toy_Blast.GamePlay.upperGap + row * Toy_Blast.GamePlay.imageHeight + Toy_Blast.GamePlay.imageHeight / 2);
            switch (effect_name)
            {
                case "rect":
                    ParticleInit(new MonoGame.Extended.TextureAtlases.TextureRegion2D(LevelPage.star[0]));
                    break;
                case "star":
                    ParticleStar(new MonoGame.Extended.TextureAtlases.TextureRegion2D(LevelPage.star[0]));
                    break;
                case "Move_Block1":
                case "Move_Block2":
                case "Move_Block3":
                case "Move_Block4":
                case "Move_Block5":
                case "Move_Block6":
                case "Move_Block_Crystal1":
                case "Move_Block_Crystal2":
                case "Move_Block_Crystal3":
                case "Move_Block_Crystal4":
                case "Move_Block_Crystal5":
                case "Move_Block_Crystal6":
                    // Takes the trailing digit minus one as the texture index.
                    // "Move_Block_Crystal3" gives '3', then 2. Plain and crystal blocks with the
                    // same digit share a texture. This works only because every listed name ends
                    // in a single digit from 1 to 6.
                    int particle_index = Convert.ToInt32(effect_name[effect_name.Length - 1].ToString())-1;
                    ParticleBlocks(new MonoGame.Extended.TextureAtlases.TextureRegion2D(Toy_Blast.GamePlay.Instance._particle[particle_index]));
                    break;
            }
            // This constructor has no "same" case, so that name reaches this line with effect
            // unset.
            effect.Trigger();
        }

        /// <summary>
        /// 60 particles living 2 seconds, spawned on the edge of a radius-20 circle.
        /// </summary>
        void ParticleInitSame(MonoGame.Extended.TextureAtlases.TextureRegion2D textureRegion)
        {
            effect = new MonoGame.Extended.Particles.ParticleEffect(null, false)
            {
                Position = position,
                Emitters = new List<MonoGame.Extended.Particles.ParticleEmitter>
                {
                    new MonoGame.Extended.Particles.ParticleEmitter(textureRegion, 60, TimeSpan.FromSeconds(2), MonoGame.Extended.Particles.Profiles.Profile.Circle(20, MonoGame.Extended.Particles.Profiles.Profile.CircleRadiation.Edge))
                    {
                        // Quantity equals the emitter capacity, so a single trigger releases the
                        // whole pool.
                        Parameters = new MonoGame.Extended.Particles.ParticleReleaseParameters
                        {
                            Speed = new MonoGame.Extended.Range<float>(10f, 60),
                            Quantity = 60,
                            Rotation = new MonoGame.Extended.Range<float>(-1f, 1f),
                            Scale = new MonoGame.Extended.Range<float>(0.03f, 0.06f)
                        },
                        Modifiers =
                        {
                            new MonoGame.Extended.Particles.Modifiers.AgeModifier
                            {
                                // Opacity is interpolated over each particle's age, so particles
                                // are fully transparent by the end of their lifespan.
                                Interpolators =
                                {
                                    new MonoGame.Extended.Particles.Modifiers.Interpolators.OpacityInterpolator
                                    {
                                        StartValue = 1.0f,
                                        EndValue = 0f
                                    }
                                }
                            },
                            new MonoGame.Extended.Particles.Modifiers.RotationModifier {RotationRate = -2.1f},
                            new MonoGame.Extended.Particles.Modifiers.LinearGravityModifier {Direction = new Vector2(0f, 9.8f), Strength = 15}
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The same as ParticleInitSame except for a smaller burst: 40 particles on a radius-10
        /// circle.
        /// </summary>
        void ParticleInit(MonoGame.Extended.TextureAtlases.TextureRegion2D textureRegion)
        {
            effect = new MonoGame.Extended.Particles.ParticleEffect(null, false)
            {
                Position = position,
                Emitters = new List<MonoGame.Extended.Particles.ParticleEmitter>
                {
                    new MonoGame.Extended.Particles.ParticleEmitter(textureRegion, 40, TimeSpan.FromSeconds(2), MonoGame.Extended.Particles.Profiles.Profile.Circle(10, MonoGame.Extended.Particles.Profiles.Profile.CircleRadiation.Edge))
                    {
                        Parameters = new MonoGame.Extended.Particles.ParticleReleaseParameters
                        {
                            Speed = new MonoGame.Extended.Range<float>(10f, 60),
                            Quantity = 40,
                            Rotation = new MonoGame.Extended.Range<float>(-1f, 1f),
                            Scale = new MonoGame.Extended.Range<float>(0.03f, 0.06f)
                        },
                        Modifiers =
                        {
                            new MonoGame.Extended.Particles.Modifiers.AgeModifier
                            {
                                Interpolators =
                                {
                                    new MonoGame.Extended.Particles.Modifiers.Interpolators.OpacityInterpolator
                                    {
                                        StartValue = 1.0f,
                                        EndValue = 0f
                                    }
                                }
                            },
                            new MonoGame.Extended.Particles.Modifiers.RotationModifier {RotationRate = -2.1f},
                            new MonoGame.Extended.Particles.Modifiers.LinearGravityModifier {Direction = new Vector2(0f, 9.8f), Strength = 15}
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The star burst. Particles live 10 seconds instead of 2, start on a radius-30 circle and
        /// fall under gravity strength 50 rather than 15.
        /// </summary>
        void ParticleStar(MonoGame.Extended.TextureAtlases.TextureRegion2D textureRegion)
        {
            effect = new MonoGame.Extended.Particles.ParticleEffect(null, false)
            {
                Position = position,
                Emitters = new List<MonoGame.Extended.Particles.ParticleEmitter>
                {
                    new MonoGame.Extended.Particles.ParticleEmitter(textureRegion, 60, TimeSpan.FromSeconds(10), MonoGame.Extended.Particles.Profiles.Profile.Circle(30, MonoGame.Extended.Particles.Profiles.Profile.CircleRadiation.Edge))
                    {
                        // Speeds of 225 to 250 throw particles much farther than the other
                        // presets' 10 to 60 or 150 to 200.
                        Parameters = new MonoGame.Extended.Particles.ParticleReleaseParameters
                        {
                            Speed = new MonoGame.Extended.Range<float>(225f, 250),
                            Quantity = 60,
                            Rotation = new MonoGame.Extended.Range<float>(-1f, 1f),
                            Scale = new MonoGame.Extended.Range<float>(0.05f, 0.08f)
                        },
                        Modifiers =
                        {
                            new MonoGame.Extended.Particles.Modifiers.AgeModifier
                            {
                                Interpolators =
                                {
                                    new MonoGame.Extended.Particles.Modifiers.Interpolators.OpacityInterpolator
                                    {
                                        StartValue = 1.0f,
                                        EndValue = 0f
                                    }
                                }
                            },
                            new MonoGame.Extended.Particles.Modifiers.RotationModifier {RotationRate = -2.1f},
                            new MonoGame.Extended.Particles.Modifiers.LinearGravityModifier {Direction = new Vector2(0f, 9.8f), Strength = 50}
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The block burst. It has the fewest particles, 20, drawn at the largest scale of any
        /// preset, 0.1 to 0.16.
        /// </summary>
        void ParticleBlocks(MonoGame.Extended.TextureAtlases.TextureRegion2D textureRegion)
        {
            effect = new MonoGame.Extended.Particles.ParticleEffect(null, false)
            {
                Position = position,
                Emitters = new List<MonoGame.Extended.Particles.ParticleEmitter>
                {
                    new MonoGame.Extended.Particles.ParticleEmitter(textureRegion, 20, TimeSpan.FromSeconds(2), MonoGame.Extended.Particles.Profiles.Profile.Circle(30, MonoGame.Extended.Particles.Profiles.Profile.CircleRadiation.Edge))
                    {
                        Parameters = new MonoGame.Extended.Particles.ParticleReleaseParameters
                        {
                            Speed = new MonoGame.Extended.Range<float>(150f, 200),
                            Quantity = 20,
                            Rotation = new MonoGame.Extended.Range<float>(-1f, 1f),
                            Scale = new MonoGame.Extended.Range<float>(0.1f, 0.16f)
                        },
                        Modifiers =
                        {
                            new MonoGame.Extended.Particles.Modifiers.AgeModifier
                            {
                                Interpolators =
                                {
                                    new MonoGame.Extended.Particles.Modifiers.Interpolators.OpacityInterpolator
                                    {
                                        StartValue = 1.0f,
                                        EndValue = 0f
                                    }
                                }
                            },
                            new MonoGame.Extended.Particles.Modifiers.RotationModifier {RotationRate = -2.1f},
                            new MonoGame.Extended.Particles.Modifiers.LinearGravityModifier {Direction = new Vector2(0f, 9.8f), Strength = 15}
                        }
                    }
                }
            };
        }

        /// <summary>
        /// delta is in seconds, as Star passes it. Once every particle has aged out this returns
        /// true and stops advancing the effect, which tells the caller it may drop this object.
        /// </summary>
        public bool Update(float delta)
        {
            if (effect.ActiveParticles == 0)
                return true;

            effect.Update(delta);
            return false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Uses MonoGame.Extended's SpriteBatch extension for particle effects. The caller must
            // already have called Begin.
            spriteBatch.Draw(effect);
        }
    }
}
