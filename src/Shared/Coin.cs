/*
 * Animates a batch of coin sprites flying from the screen centre to a coin counter, and adds their
 * value to the displayed total as each one lands. Initialize sets the starting count and builds
 * one tween timeline per coin on the screen manager's tween manager. Update polls for coins that
 * reached the target, and Draw renders the counter box and the coins still in flight. coinCount,
 * final and coin_offset are shared by all three methods, so Initialize must run before the other
 * two.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Toy_Blast;

namespace Shared
{
    using TweenAccesors;
    using TweenEngine;
    public class Coin : StaticThing
    {

        /// <summary>
        /// Value shown in the counter box; it starts below the final total and climbs by
        /// coin_offset for each coin that lands.
        /// </summary>
        public int coinCount;

        float rotate;

        public List<TweenTexture2D> _coins=new List<TweenTexture2D>();
        
        /// <summary>
        /// False on the level page, which hides the counter box and sends coins to a different
        /// target point.
        /// </summary>
        bool show_coin_box;
        Vector2 final;
        int coin_offset;
        public Coin()
        {



        }
        public void Initialize(int number_of_coins, ScreenManager screenManager,int off_set)
        {
            
            coin_offset = off_set;
            
            show_coin_box = true;
            if (ScreenManager.updateableGameScreen == LevelPage.Instance)
            {
                show_coin_box = false;
            }
            
            // Integer division drops the remainder: with 25 coins, an offset of 10 and TotalCoins
            // 100, two sprites are made and the count starts at 80, so it reads 100 after both
            // land. off_set must not be zero.
            coinCount =MainPage.TotalCoins-number_of_coins/coin_offset*coin_offset;
            
            if(show_coin_box)
                final = Vector2(47,44);
            else
                final = Vector2(280,45);
            _coins.Clear();
            for(int i=0;i<number_of_coins/coin_offset;i++)
            {
                _coins.Add(new TweenTexture2D(GamePlay.Instance._assets[3], Vector2(screenManager.device_width/2, screenManager.device_height/2), Vector2(0.5f, 0.5f), 0f, Color.White));
                
            }

            // Each coin starts 0.2 s after the previous one, so the third launches at 0.4 s.
            float _delay = 0;
        
            for (int i=0;i<_coins.Count;i++)
            {

                // Scale pulses from 0.5 to 0.6 and back over 1.5 s while the position eases to
                // final over the same 1.5 s, so both end together.
                Timeline.createParallel().beginParallel()
                    .beginSequence()
                        .push(Tween.to(_coins[i], (int)TweenTypes.Scale, 0.5f).target(0.6f, 0.6f).ease(TweenEquations.easeNone))
                        .push(Tween.to(_coins[i], (int)TweenTypes.Scale, 1.0f).target(0.5f, 0.5f).ease(TweenEquations.easeNone))
                    .end()
                    .push(Tween.to( _coins[i], (int)TweenTypes.Position, 1.5f).target( final.X, final.Y ).ease(TweenEquations.easeInBack))
                .end().Delay(_delay).start(screenManager.tweenManager);

                _delay += 0.2f;
            }

            

        }
        public void Update(ScreenManager screenManager)
        {
            if (_coins.Count > 0)
            {
                for (int i = 0; i < _coins.Count; ++i)
                {
                    // Exact equality holds once the position tween has finished at its target.
                    if (_coins[i].getPosition() == final)
                    {
                        GameSummary.Instance._coin_sound.PlaySound();
                        coinCount += coin_offset;
                        screenManager.tweenManager.killTarget(_coins[i]);
                        _coins.RemoveAt(i);
                        // Step back so the element that shifted into slot i is not skipped.
                        i--;

                    }
                }

            }

            if (_coins.Count > 0)
            {
                rotate += 1;
                rotate %= 360;
                

            }

        }

        public void Draw(SpriteBatch spriteBatch,SpriteFont Bitmap_Font, ScreenManager screenManager)
        {

            // Nothing, not even the counter, is drawn once every coin has landed.
            if (_coins.Count > 0)
            {
                if (show_coin_box)
                {
                    spriteBatch.Draw(GamePlay.Instance._assets[2], Vector2(10, 10), Color.White);
                    // A half-opacity brown copy one pixel left and down forms a shadow under the
                    // main number.
                    spriteBatch.DrawString(Bitmap_Font, "" + coinCount, Vector2(84, 25), Color.Brown * 0.5f, 0, Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Bitmap_Font, "" + coinCount, Vector2(85, 24), GamePlay.Instance.ColorUpdate(255, 247, 214, 255), 0, Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
                
                }
                for (int i = 0; i < _coins.Count; ++i)
                {

                    // The origin is the image centre, so the tweened position is the coin's
                    // centre.
                    spriteBatch.Draw(_coins[i]._image, _coins[i].getPosition(), null, _coins[i].getColor(), 0, Vector2(_coins[i]._image.Width / 2, _coins[i]._image.Height / 2), _coins[i].getScale(), SpriteEffects.None, 0);

                }





            }

        }




    }
}
