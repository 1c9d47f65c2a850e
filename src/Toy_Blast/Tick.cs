/*
 * Plays a tick graphic that flies from a fixed screen point to one goal icon. The constructor
 * starts a tween sequence with a completion flag, Update reacts once when that flag turns true,
 * and Draw renders the tweened texture each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenAccesors;
using TweenEngine;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Tick : StaticThing
    {
        TweenTexture2D tick;
        OnComplete complete;
        /// <summary>
        /// Index of the goal in GamePlay.Instance._list_of_target whose icon this tick flies to.
        /// </summary>
        public int position;
        public Tick(int index)
        {
            // index
            position = index;
            AudioManager.PlaySound("ring");
            // position
            Vector2 temp = GamePlay.Instance._list_of_target[index].position + new Vector2(15, 15);

            // tween texture add
            tick = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[9], new Vector2(240, 400), new Vector2(0, 0), 0, Color.White);

            complete = new OnComplete();
            // The first step drives one tween value pair to (3, 3). The parallel steps then move
            // the tick to the icon position plus (15, 15) while driving that pair to (0.5, 0.5).
            // Each step lasts 0.6.
            Timeline.createSequence()
                .beginSequence()                  
                .push(Tween.to(tick, 3, 0.6f)
                    .target(3.0f, 3.0f)
                    .ease(TweenEquations.easeNone))
                .beginParallel()
                .push(Tween.to(tick, 1, 0.6f)
                    .target(temp.X, temp.Y)
                    .ease(TweenEquations.easeNone))
                .push(Tween.to(tick, 3, 0.6f)
                    .target(0.5f, 0.5f)
                    .ease(TweenEquations.easeNone))
                .end()
                .end()
                .start(ScreenManager._instance.tweenManager)
                .setCallback(complete);
        }

        public void Update(int indexToRemove)
        {
            if (complete.is_finished)
            {
                AudioManager.PlaySound("special");
                // Clearing the flag makes this branch run once, so the sound and removal animation
                // are not repeated on later frames.
                complete.is_finished = false;
                // animation added
                GamePlay.Instance._listOfSpineAnimations.Add(new SpineAnimation(tick.getPosition(), "danxiao_remove_1", "danxiao_remove_1"));
                ScreenManager._instance.tweenManager.killTarget(tick);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The origin is the centre of texture slot 9, the texture the tween was built with,
            // and the tweened scale is multiplied by the orientation factor.
            spriteBatch.Draw(tick._image, tick.getPosition(), null, tick.getColor(), tick.getRotation(),
                new Vector2(GamePlay.Instance._assets[9].Width / 2, GamePlay.Instance._assets[9].Height / 2), tick.getScale() * GamePlay.Instance.scale_for_orientation, SpriteEffects.None,
                0);
        }
    }
}
