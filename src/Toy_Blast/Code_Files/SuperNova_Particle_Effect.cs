/*
 * Builds and runs short particle bursts for a grid-based board. Each burst picks its texture set
 * and motion settings from a string or number key. It is placed either at the centre of a grid
 * cell or at a given screen position. Each constructor configures a ParticleEffect2D through the
 * Supernova fluent factory; for some keys it instead adds a different effect object to a GamePlay
 * list and leaves its own effect null. Callers then drive the instance each frame: the Update
 * overloads fire the burst once and advance it, the ContinuousUpdate overloads emit on every call,
 * and Draw renders the live particles.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Supernova.Particles2D;
using Supernova.Particles2D.Modifiers.Alpha;
using Supernova.Particles2D.Modifiers.Movement.Gravity;
using Shared;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Supernova.Particles2D.Patterns;

namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// One instance wraps at most one configured particle effect together with the point it emits
    /// from; an instance whose effect stays null is a no-op for Draw and ContinuousUpdate.
    /// </summary>
    class SuperNova_Particle_Effect : StaticThing
    {
        /// <summary>
        /// Stays null when the constructor's key matches no case, or matches a case that only
        /// queues a different effect or animation; every method below checks for null before
        /// touching it.
        /// </summary>
        ParticleEffect2D _particleEffect;
        /// <summary>
        /// Screen position the burst is emitted from, fixed at construction; only the
        /// ContinuousUpdate overload that takes a position emits anywhere else, and it does not
        /// change this field.
        /// </summary>
        private Vector2 _emit_position;
        /// <summary>
        /// Guards the one-shot emission in both Update overloads so the first call emits and later
        /// calls only advance the particles already in flight.
        /// </summary>
        private bool is_emitted;
        /// <summary>
        /// Passed through to Emit by the Update overloads; only the "collect" and "tick" keys set
        /// it to true, while ContinuousUpdate always passes false regardless of this field.
        /// </summary>
        private bool is_random_color = false;

        /// <summary>
        /// Chooses the burst from a board cell's content key. Some keys configure an effect here.
        /// Move_Block keys, plus any key with no case, leave the effect null.
        /// </summary>
        public SuperNova_Particle_Effect(string matrix_value, int row, int col, bool auto_trigger = false)
        {
            // Default texture for cases that do not pick their own; a case overwrites it only when
            // it uses the local tex in its chain.
            Texture2D tex = GamePlay.Instance.screenManager.blank;
            // Centre of the grid cell: left margin plus col whole cells plus half a cell
            // horizontally, and the same with the upper margin and row vertically. For example,
            // with leftGap 10, imageWidth 60 and col 2, x is 10 + 120 + 30 = 160.
            _emit_position = new Vector2(GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                             GamePlay.upperGap + (row * GamePlay.imageHeight) + GamePlay.imageHeight / 2);
            // Written explicitly so the first Update call always performs the emission.
            is_emitted = false;
           

            // Keys are compared as exact, case-sensitive strings, so a key that differs in any
            // character falls through with no effect configured.
            switch (matrix_value)
            {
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

                    // These twelve keys are handled by a separate MonoParticleEffect added to the
                    // GamePlay list for the same cell; this object keeps a null effect, so its
                    // Update(gameTime) never returns true and Update(gameTime, remove) drops it on
                    // its first call.
                    GamePlay.Instance.mono_particle_effects.Add(new MonoParticleEffect(matrix_value, row, col));
                    break;

                case "Bubble":
                    tex = GamePlay.Instance._particle[6];
                    // Upward bubbles: the negative Y pull of -5.8 moves particles up the screen
                    // while every other cell effect here pulls down with a positive Y value.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 2000)
                               .SetMaxParticleSpeed(2f)
                               .SetScaleRange(new Point(10, 25))
                               .SetEmitAmount(30)
                               .SetEmissionPattern(new CircleEmissionPattern(10))
                               .AddTexture(tex)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, -5.8f) })
                               .Create();

                    break;


                case "Fixed_Brick_Block1":
                case "Fixed_Brick_Block2":
                case "Fixed_Brick_Block3":
                case "Fixed_Brick_Block4":
                case "Fixed_Brick_Block5":
                case "Fixed_Brick_Block6":
                    // The trailing digit picks one of six consecutive textures starting at index
                    // 18. For "Fixed_Brick_Block3" the last character '3' becomes 3, minus 1 is 2,
                    // so texture 20 is used; a non-digit last character would make Convert.ToInt32
                    // throw.
                    tex = GamePlay.Instance._particle[18 + (Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1)];
                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
                               .SetMaxParticleSpeed(5f)
                               .SetScaleRange(new Point(35, 40))
                               .SetEmitAmount(10)
                               .SetEmissionPattern(new CircleEmissionPattern(5))
                               .AddTexture(tex)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

                case "Fixed_Brick":
                    // Five brick-piece textures, 43 to 47, are added in order with random texture
                    // choice switched off, matching the emit amount of five.
                    _particleEffect = ParticleEffect2DFactory.Initialize(5, 1000)
                               .SetMaxParticleSpeed(10)
                               .SetScaleRange(new Point(80, 85))
                               .SetEmitAmount(5)
                               .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                               .AddTexture(GamePlay.Instance._particle[43])
                               .AddTexture(GamePlay.Instance._particle[44])
                               .AddTexture(GamePlay.Instance._particle[45])
                               .AddTexture(GamePlay.Instance._particle[46])
                               .AddTexture(GamePlay.Instance._particle[47])
                               .IsRandomTexture(false)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

                case "Move_Easter_Egg":
                    // Eight texture entries with repeats (48, 49, 50, 51, 50, 48, 50, 51) are
                    // added in this order with random choice off, matching the emit amount of
                    // eight.
                    _particleEffect = ParticleEffect2DFactory.Initialize(8, 1000)
                               .SetMaxParticleSpeed(5)
                               .SetScaleRange(new Point(80, 85))
                               .SetEmitAmount(8)
                               .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                               .AddTexture(GamePlay.Instance._particle[48])
                               .AddTexture(GamePlay.Instance._particle[49])
                               .AddTexture(GamePlay.Instance._particle[50])
                               .AddTexture(GamePlay.Instance._particle[51])
                               .AddTexture(GamePlay.Instance._particle[50])
                               .AddTexture(GamePlay.Instance._particle[48])
                               .AddTexture(GamePlay.Instance._particle[50])
                               .AddTexture(GamePlay.Instance._particle[51])
                               .IsRandomTexture(false)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

                // Four different keys share one brown splash built from textures 7 and 8.
                case "Chocolate":
                case "Move_Ufo_Two":
                case "Move_Chocolate_Egg":
                case "Fixed_Gum":
                    tex = GamePlay.Instance._particle[6];
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                               .SetMaxParticleSpeed(5)
                               .SetScaleRange(new Point(20, 22))
                               .SetEmitAmount(30)
                               .SetEmissionPattern(new CircleEmissionPattern(5))
                               .AddTexture(GamePlay.Instance._particle[7])
                               .AddTexture(GamePlay.Instance._particle[8])
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

                case "Move_Pig_Bank":
                case "Move_Thief_Pig":
                    // Pig keys use texture 10 for their own burst and also queue a second
                    // piece-style burst below.
                    tex = GamePlay.Instance._particle[10];
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                               .SetMaxParticleSpeed(5)
                               .SetScaleRange(new Point(20, 22))
                               .SetEmitAmount(30)
                               .SetEmissionPattern(new CircleEmissionPattern(5))
                               .AddTexture(tex)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                     // Queues a further effect through the numeric constructor for the same cell:
                     // effect 1 with five texture entries, 118, 116, 117, 118, 117, so it emits
                     // five particles. The caller must still update that new list entry for it to
                     // show.
                     GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, row, col, 118, 116, 117, 118, 117));
                    break;

                case "Fixed_Metal":
                    // The brick sound plays at construction time, not when the burst is first
                    // updated, so creating this object for "Fixed_Metal" is enough to trigger it.
                    GamePlay.Instance.brick.PlaySound();
                    // Six metal-piece entries built from three textures, 121, 120 and 119, with
                    // repeats, in the listed order and with random choice off.
                    _particleEffect = ParticleEffect2DFactory.Initialize(6, 1000)
                                     .SetMaxParticleSpeed(10)
                                     .SetScaleRange(new Point(80, 85))
                                     .SetEmitAmount(6)
                                     .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                                     .AddTexture(GamePlay.Instance._particle[121])
                                     .AddTexture(GamePlay.Instance._particle[120])
                                     .AddTexture(GamePlay.Instance._particle[119])
                                     .AddTexture(GamePlay.Instance._particle[121])
                                     .AddTexture(GamePlay.Instance._particle[119])
                                     .AddTexture(GamePlay.Instance._particle[121])
                                      .IsRandomTexture(false)
                                     .AddModifier(new AlphaAgeTransform())
                                     .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                                     .Create();

                    break;

                case "Fixed_Ice":
                    // Five ice-shard textures, 11 to 15, in order; its downward pull of 5 is
                    // weaker than the 10 used by most cell effects.
                    _particleEffect = ParticleEffect2DFactory.Initialize(5, 1000)
                              .SetMaxParticleSpeed(5)
                              .SetScaleRange(new Point(40, 45))
                              .SetEmitAmount(5)
                              .SetEmissionPattern(new CircleEmissionPattern(5))
                              .AddTexture(GamePlay.Instance._particle[11])
                              .AddTexture(GamePlay.Instance._particle[12])
                              .AddTexture(GamePlay.Instance._particle[13])
                              .AddTexture(GamePlay.Instance._particle[14])
                              .AddTexture(GamePlay.Instance._particle[15])
                              .IsRandomTexture(false)
                              .AddModifier(new AlphaAgeTransform())
                              .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 5f) })
                              .Create();

                    break;

                case "Move_Hat1":
                case "Move_Hat2":
                case "Move_Hat3":
                case "Move_Hat4":
                case "Move_Hat5":
                case "Move_Hat6":
                    // Trailing digit 1 to 6 becomes a zero-based colour index. Each colour owns
                    // two adjacent textures starting at 25. For "Move_Hat4" the index is 3, giving
                    // textures 31 and 32.
                    int color_index = Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1;
                    _particleEffect = ParticleEffect2DFactory.Initialize(12, 1000)
                               .SetMaxParticleSpeed(7)
                               .SetScaleRange(new Point(60, 62))
                               .SetEmitAmount(12)
                               .SetEmissionPattern(new CircleEmissionPattern(8))
                               .AddTexture(GamePlay.Instance._particle[25 + (2 * color_index)])
                               .AddTexture(GamePlay.Instance._particle[26 + (2 * color_index)])
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

            }
        }

        /// <summary>
        /// Builds a piece burst at a grid cell from an explicit list of particle texture indices.
        /// The list length sets both the particle count and the emit amount, so each list entry
        /// yields one particle. effect_number 0 to 3 selects speed and scale; any other number
        /// leaves the effect null.
        /// </summary>
        public SuperNova_Particle_Effect(int effect_number, int row, int col, params int[] _textures)
        {
            // Same cell-centre formula as the string constructor.
            _emit_position = new Vector2(GamePlay.leftGap + (col * GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                              GamePlay.upperGap + (row * GamePlay.imageHeight) + GamePlay.imageHeight / 2);
            // An empty texture list gives length zero, so the effect is configured with no
            // textures and an emit amount of zero.
            int len = _textures.Length;
            Texture2D[] texs = new Texture2D[len];

            // Each index is looked up in the shared GamePlay particle array; an index outside that
            // array throws here, before any effect is built.
            for (int i = 0; i < len; i++)
                texs[i] = GamePlay.Instance._particle[_textures[i]];

            switch (effect_number)
            {
                case 0:
                    // Effect 0: speed 10, scale 80 to 85.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                               .SetMaxParticleSpeed(10)
                               .SetScaleRange(new Point(80, 85))
                               .SetEmitAmount(len)
                               .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                               .AddTexture(texs)
                               .IsRandomTexture(false)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

                case 1:
                    // Effect 1 differs from effect 0 only in its lower maximum speed of 5; the pig
                    // case uses this one.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                                                             .SetMaxParticleSpeed(5)
                                                             .SetScaleRange(new Point(80, 85))
                                                             .SetEmitAmount(len)
                                                             .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                                                             .AddTexture(texs)
                                                             .IsRandomTexture(false)
                                                             .AddModifier(new AlphaAgeTransform())
                                                             .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                                                             .Create();
                    break;

                case 2:
                    // Effect 2 enlarges particles to scale 120 to 125.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                               .SetMaxParticleSpeed(10)
                               .SetScaleRange(new Point(120, 125))
                               .SetEmitAmount(len)
                               .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                               .AddTexture(texs)
                               .IsRandomTexture(false)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;

                case 3:
                    // Effect 3 shrinks particles to scale 60 to 65; it exists only in this
                    // grid-cell constructor.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                               .SetMaxParticleSpeed(10)
                               .SetScaleRange(new Point(60, 65))
                               .SetEmitAmount(len)
                               .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                               .AddTexture(texs)
                               .IsRandomTexture(false)
                               .AddModifier(new AlphaAgeTransform())
                               .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                               .Create();

                    break;
            }
        }
        /// <summary>
        /// Same texture-list burst as the grid-cell constructor but at a caller-given screen
        /// position. Only effect numbers 0, 1 and 2 are handled, so passing 3 here leaves the
        /// effect null.
        /// </summary>
        public SuperNova_Particle_Effect(int effect_number, Vector2 position, params int[] _textures)
        {
            // Stored as given, with no cell offset applied.
            _emit_position = position;
            int len = _textures.Length;
            Texture2D[] texs = new Texture2D[len];


            for (int i = 0; i < len; i++)
                texs[i] = GamePlay.Instance._particle[_textures[i]];

            switch (effect_number)
            {
                case 0:
                    // Same settings as effect 0 in the grid-cell constructor.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                    .SetMaxParticleSpeed(10)
                    .SetScaleRange(new Point(80, 85))
                    .SetEmitAmount(len)
                    .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                    .AddTexture(texs)
                    .IsRandomTexture(false)
                    .AddModifier(new AlphaAgeTransform())
                    .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                    .Create();

                    break;

                case 2:
                    // Same settings as effect 2 in the grid-cell constructor.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                .SetMaxParticleSpeed(10)
                .SetScaleRange(new Point(120, 125))
                .SetEmitAmount(len)
                .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                .AddTexture(texs)
                .IsRandomTexture(false)
                .AddModifier(new AlphaAgeTransform())
                .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                .Create();

                    break;

                case 1:
                    // Same settings as effect 1 in the grid-cell constructor.
                    _particleEffect = ParticleEffect2DFactory.Initialize(len, 1000)
                                                             .SetMaxParticleSpeed(5)
                                                             .SetScaleRange(new Point(80, 85))
                                                             .SetEmitAmount(len)
                                                             .SetEmissionPattern(new RectangleEmissionPattern(5, 5))
                                                             .AddTexture(texs)
                                                             .IsRandomTexture(false)
                                                             .AddModifier(new AlphaAgeTransform())
                                                             .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                                                             .Create();
                    break;
            }
        }

        /// <summary>
        /// Bursts for named UI and board events at a screen position. The "Move_Beach" key starts
        /// an XML animation instead of particles, and unknown names leave the effect null.
        /// </summary>
        public SuperNova_Particle_Effect(string effect_name, Vector2 _position)
        {
            Texture2D tex = GamePlay.Instance.screenManager.blank;
            _emit_position = _position;

            switch (effect_name)
            {
                // Star burst from the first level-page star texture. A GravityPoint at the emit
                // position is added on top of the downward pull.
                case "Star":
                    tex = LevelPage.star[0];

                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
                          .SetMaxParticleSpeed(5)
                          .SetScaleRange(new Point(12, 20))
                          .SetEmitAmount(40)
                          .SetEmissionPattern(new CircleEmissionPattern(20))
                          .AddTexture(tex)
                          .AddModifier(new AlphaAgeTransform())
                          .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 9.8f) })
                          .AddModifier(new GravityPoint()
                          {
                              Strength = 9.8f,
                              Radius = 5f,
                              Position = _position
                          }).Create();

                    break;

                // Forty particles drawn at random from four coloured textures, with 149 listed
                // twice. A light downward pull of 2 combines with a GravityPoint at the emit
                // position.
                case "collect":
                    tex = GamePlay.Instance._particle[9];

                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
                            .SetMaxParticleSpeed(2.5f)
                            .SetScaleRange(new Point(30, 40))
                            .SetEmitAmount(40)
                            .SetEmissionPattern(new CircleEmissionPattern(20))
                            .AddTexture(GamePlay.Instance._particle[151])
                            .AddTexture(GamePlay.Instance._particle[150])
                            .AddTexture(GamePlay.Instance._particle[149])
                            .AddTexture(GamePlay.Instance._particle[148])
                            .AddTexture(GamePlay.Instance._particle[149])
                            .IsRandomTexture(true)
                            .AddModifier(new AlphaAgeTransform())
                            .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 2f) })
                            .AddModifier(new GravityPoint()
                            {
                                Strength = 9.8f,
                                Radius = 5f,
                                Position = _position
                            }).Create();

                    // Makes the Update overloads pass true to Emit for this burst.
                    is_random_color = true;
                    break;

                // Same texture set as "collect" but with a stronger pull of 10 and no
                // GravityPoint; it also turns on the random-colour flag.
                case "tick":
                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
                           .SetMaxParticleSpeed(5)
                           .SetScaleRange(new Point(30, 40))
                           .SetEmitAmount(40)
                           .SetEmissionPattern(new CircleEmissionPattern(20))
                           .AddTexture(GamePlay.Instance._particle[151])
                           .AddTexture(GamePlay.Instance._particle[150])
                           .AddTexture(GamePlay.Instance._particle[149])
                           .AddTexture(GamePlay.Instance._particle[148])
                           .AddTexture(GamePlay.Instance._particle[149])
                           .IsRandomTexture(true)
                           .AddModifier(new AlphaAgeTransform())
                           .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                           .Create();

                    is_random_color = true;
                    break;

                // The emit amount of 50 is set separately from the 30 passed to Initialize; only
                // 40 of the cases here set the two numbers equal.
                case "game_star":
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                          .SetMaxParticleSpeed(5)
                          .SetScaleRange(new Point(10, 15))
                          .SetEmitAmount(50)
                          .SetEmissionPattern(new CircleEmissionPattern(5))
                          .AddTexture(LevelPage.star[0])
                          .AddModifier(new AlphaAgeTransform())
                          .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                          .Create();
                    break;

                // Wide rectangular spread, 200 by 40, with zero gravity so the stars fade in
                // place, and an emit amount of 150.
                case "rectangle":
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                          .SetMaxParticleSpeed(5)
                          .SetScaleRange(new Point(10, 15))
                          .SetEmitAmount(150)
                          .SetEmissionPattern(new RectangleEmissionPattern(200, 40))
                          .AddTexture(LevelPage.star[0])
                          .AddModifier(new AlphaAgeTransform())
                          .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 0f) })
                          .Create();
                    break;


                // Ice splinters from textures 152 and 153.
                case "ice":
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                    .SetMaxParticleSpeed(5)
                    .SetScaleRange(new Point(40, 50))
                    .SetEmitAmount(30)
                    .SetEmissionPattern(new CircleEmissionPattern(5))
                    .AddTexture(GamePlay.Instance._particle[152])
                    .AddTexture(GamePlay.Instance._particle[153])
                    .AddModifier(new AlphaAgeTransform())
                    .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                    .Create();
                    break;

                case "stone":
                    // Stone chips from textures 154 to 157 spread over a 10 by 10 rectangle.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                .SetMaxParticleSpeed(5)
                .SetScaleRange(new Point(20, 30))
                .SetEmitAmount(30)
                .SetEmissionPattern(new RectangleEmissionPattern(10, 10))
                .AddTexture(GamePlay.Instance._particle[154])
                .AddTexture(GamePlay.Instance._particle[155])
                .AddTexture(GamePlay.Instance._particle[156])
                .AddTexture(GamePlay.Instance._particle[157])
                .AddModifier(new AlphaAgeTransform())
                .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                .Create();

                    break;

                case "gum":
                    // Gum splash from the single texture 158.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                .SetMaxParticleSpeed(5)
                .SetScaleRange(new Point(20, 30))
                .SetEmitAmount(30)
                .SetEmissionPattern(new RectangleEmissionPattern(10, 10))
                .AddTexture(GamePlay.Instance._particle[158])
                .AddModifier(new AlphaAgeTransform())
                .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                .Create();

                    break;

                case "duck":
                    // Duck burst from the single texture 161.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
                            .SetMaxParticleSpeed(5)
                            .SetScaleRange(new Point(20, 30))
                            .SetEmitAmount(30)
                            .SetEmissionPattern(new RectangleEmissionPattern(10, 10))
                            .AddTexture(GamePlay.Instance._particle[161])
                            .AddModifier(new AlphaAgeTransform())
                            .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                            .Create();

                    break;

                case "Chicken":
                    // Ten particles from four egg-shell textures, 37 to 40.
                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
                              .SetMaxParticleSpeed(5)
                              .SetScaleRange(new Point(75, 80))
                              .SetEmitAmount(10)
                              .SetEmissionPattern(new CircleEmissionPattern(10))
                              .AddTexture(GamePlay.Instance._particle[37])
                              .AddTexture(GamePlay.Instance._particle[38])
                              .AddTexture(GamePlay.Instance._particle[39])
                              .AddTexture(GamePlay.Instance._particle[40])
                              .AddModifier(new AlphaAgeTransform())
                              .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                              .Create();
                    break;

                case "bomb_rope":
                    // The only case whose second Initialize argument is 100 instead of 1000; it
                    // uses texture 17 and an emit amount of 10.
                    _particleEffect = ParticleEffect2DFactory.Initialize(100, 100)
                              .SetMaxParticleSpeed(5)
                              .SetScaleRange(new Point(15, 20))
                              .SetEmitAmount(10)
                              .SetEmissionPattern(new CircleEmissionPattern(5))
                              .AddTexture(GamePlay.Instance._particle[17])
                              .AddModifier(new AlphaAgeTransform())
                              .AddModifier(new DirectionalPull { Gravity = new Vector2(0, 10f) })
                              .Create();

                    break;

                case "Move_Beach":
                    // Adds a looping-flag XML animation at the emit position to the GamePlay list;
                    // this object keeps a null effect, so it draws nothing itself.
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_emit_position, "acorn_explosion_", true));
                    break;
            }
        }


        /// <summary>
        /// One-shot driver: returns true once the burst has emitted and all its particles are gone.
        /// With a null effect it returns false on every call, so a caller waiting for true never
        /// gets it.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            if (_particleEffect != null)
            {
                // The flag is set before Emit, so even if the caller ignores the result a second
                // call never re-emits.
                if (!is_emitted)
                {
                    is_emitted = true;
                    // Total game time in milliseconds is passed as the emission timestamp, and the
                    // random-colour flag chosen by the constructor goes along.
                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, is_random_color);
                }

                // Advances particles using total time in milliseconds and the frame's elapsed time
                // in seconds.
                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Checked after this frame's Update, so on the first call the freshly emitted
                // particles are normally still counted.
                if (_particleEffect.ActiveParticleCount == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Self-removing driver: when the burst has finished, or there is no effect at all, it
        /// removes the entry at index remove from the GamePlay list. That index must be this
        /// object's current position there, and RemoveAt shifts every later entry down by one.
        /// </summary>
        public void Update(GameTime gameTime, int remove)
        {
            if (_particleEffect != null)
            {
                if (!is_emitted)
                {
                    is_emitted = true;
                    _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, is_random_color);
                }

                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Same finish test as the boolean Update, but the result is acted on here instead
                // of being returned.
                if (_particleEffect.ActiveParticleCount == 0)
                    GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);
            }
            else
                GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);
        }

        /// <summary>
        /// Emits a new batch on every call, not once, at the position passed in; that parameter
        /// shadows the stored field, so the stored position is neither used nor changed.
        /// </summary>
        public void ContinuousUpdate(GameTime gameTime, Vector2 _emit_position)
        {
            // A null GameTime is tolerated here and simply skips the frame, unlike the Update
            // overloads.
            if ((_particleEffect != null) && gameTime != null)
            {
                // Random colour is always off here, even for keys that set the flag.
                _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position,false);
                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }

        /// <summary>
        /// Same per-call emission as the overload above, but from the position fixed at
        /// construction.
        /// </summary>
        public void ContinuousUpdate(GameTime gameTime)
        {
            if ((_particleEffect != null) && gameTime != null)
            {
                _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds,_emit_position,false);
                _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
        }
        /// <summary>
        /// Draws live particles where they were emitted; does nothing when no effect was
        /// configured.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (_particleEffect != null)
                _particleEffect.Draw(spriteBatch);
        }

        /// <summary>
        /// Passes an extra position to the effect's Draw; it does not alter the stored emit
        /// position.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            if (_particleEffect != null)
                _particleEffect.Draw(spriteBatch, position);
        }
    }
}
