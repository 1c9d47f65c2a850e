/*
 * Animates one reward star through a fixed sequence, advanced once per frame by Movement. The star
 * stays hidden for a delay of max_delay frames. It then appears at scale 2 and shrinks by 0.15 per
 * frame to its target scale. On landing it plays a numbered sound and starts a star particle
 * burst, then runs a short counter before going idle. The is_update and is_animation flags select
 * the phase, and anim_delay and indexAnimation count frames within it. Draw shows the star and its
 * burst once the delay has passed. Reset returns a star to the start for reuse.
 */
using MonoGame.Extended;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Shared;

namespace Shared
{
    class Star : StaticThing
    {
        public Vector2 current;
        public float scaling;
        public bool canBeNull;
        private bool is_animation;
        private float final_Scale;
        /// <summary>
        /// Holds the start delay in frames during the hidden phase, and the counter that runs from
        /// 1 to 12 after landing.
        /// </summary>
        private int indexAnimation;

        private float angle;
        private int anim_delay;

        private bool is_update;
        private bool isdraw;
        private int _soundNumber;

        /// <summary>
        /// Null until the star lands. It is then updated every frame, even after the star's own
        /// animation has stopped.
        /// </summary>
        public MonoParticleEffect star_effect; // мерцающая подсветка

        public Star(Vector2 inInitial, float scale, float _rotation, int max_delay)
        {
            current = new Vector2(inInitial.X, inInitial.Y);
            final_Scale = scale;
            angle = _rotation;
            is_update = false;
            is_animation = true;
            isdraw = false;
            indexAnimation = max_delay;
            scaling = 2.0f; // стартовый масштаб
        }

        /// <summary>
        /// Sets the sound number, which the constructor does not, so a star that has never been
        /// reset plays "achieve_star0".
        /// </summary>
        public void Reset(int max_delay, int starNumber)
        {
            is_update = false;
            is_animation = true;
            isdraw = false;
            indexAnimation = max_delay;
            scaling = 2.0f; // стартовый масштаб
            anim_delay = 0;
            _soundNumber = starNumber;
            star_effect = null;
        }

        public void SetPosition(float x, float y)
        {
            current.X = x;
            current.Y = y;
        }

        public void Movement(GameTime gametime)
        {
            // The phase is chosen by the two flags: both off means idle, is_update alone means
            // shrinking, is_update with is_animation means the post-landing counter, and
            // is_animation alone means the start delay.
            if (is_update)
            {
                if (is_animation)
                {
                    if (anim_delay < 1)
                    {
                        anim_delay += 1; // Растягиваем анимацию
                    }
                    else
                    {
                        anim_delay = 0;
                        // The counter advances every second frame, so going from 1 to 12 and
                        // stopping takes about 24 frames.
                        if (indexAnimation < 12)
                        {
                            indexAnimation += 1;
                        }
                        else
                        {
                            is_update = false;
                            is_animation = false;
                        }
                    }
                }
                else
                {
                    // Растягиваем до нужного масштаба
                    if (scaling - 0.15f > final_Scale)
                    {
                        // Example: with a final scale of 1.0 the star shrinks 2.0, 1.85, and so on
                        // down to 1.10. The next check fails because 0.95 is not above 1.0, so it
                        // snaps to 1.0 on the seventh call.
                        scaling -= 0.15f; // Шаг уменьшения размера.
                    }
                    else
                    {
                        AudioManager.PlaySound("achieve_star" + _soundNumber);
                        scaling = final_Scale; // масштаб будет = указанному, возможно будет мигать
                        is_animation = true; // переводим анимацию в true мигающая, но пропускает мигание вначале

                        // The burst is centred on the star's position at the moment of landing,
                        // and a later SetPosition does not move it.
                        star_effect = new MonoParticleEffect("star", current); // добавляем мерцающую подсветку
                    }
                }
            }
            else if (is_animation)
            {
                // Example: with max_delay 5, the first five calls only count, and the sixth
                // reveals the star.
                if (anim_delay < indexAnimation)
                {
                    anim_delay += 1; // Растягиваем анимацию
                }
                else
                {
                    is_animation = false;
                    indexAnimation = 1;
                    anim_delay = 0;
                    is_update = true;
                    isdraw = true;

                }
            }

            if (star_effect != null)
            {
                star_effect.Update((float)gametime.ElapsedGameTime.TotalSeconds); // обновляем star_effect в секундах
            }


        }
        /// <summary>
        /// offset moves only the star sprite; the particle burst is drawn at its own absolute
        /// position.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            if (isdraw)
            {

                if (star_effect != null)
                {
                    star_effect.Draw(spriteBatch); // рисуем  mono_particleEffect
                }
                // The sprite is rotated and scaled about its texture centre, so current is the
                // star's centre.
                spriteBatch.Draw(LevelPage.star[0], current + offset, null, Color.White, angle, new Vector2(LevelPage.star[0].Width / 2, LevelPage.star[0].Height / 2), scaling, SpriteEffects.None, 0);
            }


        }
    }
}
