/*
 * Animates a piece flying from the shared shoot position into one grid cell, then writes that
 * piece into the matrix. Each Update counts toward the delay; when it is reached, one move is
 * spent and a tween starts. When the tween lands, a sound, points and an animation fire, and the
 * object removes itself from the jumping list.
 */
using Microsoft.Xna.Framework;
using Shared;
using System.Collections.Generic;
using TweenAccesors;

using static Toy_Blast.GamePlay;

namespace Toy_Blast
{
    class JumpingMatrixObjects : StaticThing
    {
        public int row;
        public int col;
        private string setIndex;
        int maxDelay;
        int delay;
        TweenTexture2D _shoot;
        Vector2 final;
        /// <summary>
        /// Static and shared by every instance, so it must be set before any delay runs out.
        /// </summary>
        public static Vector2 shoot_position;
        /// <summary>
        /// Shared counter that yields sounds 1, 2, 3, 0, then repeats.
        /// </summary>
        static int sound;
        public JumpingMatrixObjects(int row, int col, string setIndex,int _maxDelay = 0)
        {
            this.row = row;
            this.col = col;
            this.setIndex = setIndex;
            this.maxDelay = _maxDelay;
            // Target is the cell's horizontal centre at the row's top edge, e.g. leftGap 10, col
            // 2, width 80 gives x = 10 + 160 + 40 = 210.
            final = new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight);
        }

        public void Update()
        {
            if (delay < maxDelay)
            {
                delay++;
                if(delay == maxDelay)
                {
                    if (moves > 0)
                    {
                        moves--;
                    }

                    _shoot = new TweenTexture2D(LevelPage.Instance._textures[Instance._image_mapping_data[setIndex].texture_index], shoot_position, new Vector2(Instance._image_mapping_data[setIndex].scale, Instance._image_mapping_data[setIndex].scale), 0, Color.White, Instance._image_mapping_data[setIndex].image_name);
                    Instance.UpdateTween(_shoot, final, _shoot.getPosition(), 0, 2);
                }
            }
            else if (_shoot.getPosition() == final)
            {
                if (sound < 3)
                {
                    sound++;
                }
                else
                {
                    sound = 0;
                }
                AudioManager.PlaySound("special" + sound);
                // Points are built with the cell's old value, before the next line replaces it.
                Instance.listOfMovingScore.Add(new ShowPoints(final, 1250, _matrix[row, col]));
                _matrix[row, col] = setIndex;
                Instance._bombMovesMatrix[row, col] = -1;
                Instance._listOfSpineAnimations.Add(new SpineAnimation(final, "special_general", "special_general"));
                Instance._listOfJumping.Remove(this);
            }
        }
        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            if (_shoot != null)
                _shoot.Draw(spriteBatch);
        }
    }
}
