/*
 * Runs a toaster cell that pops a toast up when a match hits it and sends the toast off as a
 * collectable once it reaches the top. CheckForAdjacentColor starts a 0.3 s tween that lifts the
 * toast 50 px. Update watches for that height, adds a Collect item when
 * GamePlay.ResourcesToCollect accepts "Toast", and drops the toast back into place. A plain
 * Fixed_Toaster reacts to any hit, while a coloured toaster reacts only to its own colour or to an
 * empty color.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TweenEngine;
using Shared;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    class Toaster : FixedGrid
    {
        #region function

        #region variables
        /// <summary>
        /// Sprite names for the layers drawn behind and in front of the toast, set once in the
        /// constructor.
        /// </summary>
        private string _back_image;
        private string _front_image;
        private float scale;
        #endregion
        #region constructor
        public Toaster(int _row, int _col, string _matrix_value) : base()
        {
            Object_in_list = object_index_counter;
            object_index_counter++;
            this.Row = _row;
            this.Col = _col;
            this.Matrix_value = _matrix_value;
            this.Fixed_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth +
                GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            this.Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], this.Fixed_position, new Vector2(0.35f, 0.35f), 0, new Color(255, 255, 255, 255), "Toast");
            if (Matrix_value == "Fixed_Toaster")
            {
                _back_image = "Toaster_Back";
                _front_image = "Toaster_Front";
                scale = 0.5f;
            }
            else
            {
                // The last character of Matrix_value is a 1-based colour digit, so a value ending
                // in 3 picks _blocks_color[2]. A non-digit ending makes Convert.ToInt32 throw.
                int _color = Convert.ToInt32(Matrix_value[Matrix_value.Length - 1].ToString());
                _front_image = "Toaster_Front_" + GamePlay.Instance._blocks_color[_color - 1];
                _back_image = "Toaster_Back_" + GamePlay.Instance._blocks_color[_color - 1];
                scale = 0.57f;
            }
        }
        #endregion

        #region update function
        public override void Update(int remove_element)
        {
            // Exact equality with the pop tween's target marks the top of the pop. The toast then
            // returns to Fixed_position whether or not a Collect was added.
            if (Image.getPosition().Y == Fixed_position.Y - 50)
            {
                int _id = -1;
                if (GamePlay.Instance.ResourcesToCollect("Toast", out _id))
                    GamePlay.Instance._listOfCollect.Add(new Collect(Image.getPosition(), _id, 13, "Toast", 0.25f, 0f));
                GamePlay.Instance.screenManager.tweenManager.killTarget(Image);
                Image.setPosition(Fixed_position.X, Fixed_position.Y);
            }
        }       
        #endregion

        #region draw function
        /// <summary>
        /// Draws the back sprite, then the toast, then the front sprite, so the toast rises out
        /// from inside the toaster.
        /// </summary>
        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(GamePlay.Instance._assets[13], this.Fixed_position, GamePlay._sprites[_back_image]._source, 
                Color.White, GamePlay._sprites[_back_image].angle, GamePlay._sprites[_back_image].center, 
                scale * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
            Image.Draw(spriteBatch, GamePlay.Instance.scale_for_orientation);
            spriteBatch.Draw(GamePlay.Instance._assets[13], this.Fixed_position, GamePlay._sprites[_front_image]._source, 
                Color.White, GamePlay._sprites[_front_image].angle, GamePlay._sprites[_front_image].center, 
                scale* GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
        }      
        #endregion

        #region update Configuration
        public override void UpdateConfiguration()
        {
            Fixed_position = new Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth +
               GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2);//Calculating fixed position of Checkboard box.
            Image.setPosition(Fixed_position);
        }
        #endregion

        #region Function for check block exists
        /// <summary>
        /// Only this toaster's cell reacts. For a coloured toaster, an empty color pops the toast,
        /// and otherwise the given digit must equal the toaster's last character. The cell is
        /// marked touched and true is returned even when the colour does not match and nothing
        /// pops.
        /// </summary>
        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            bool _is_found = false;
            if (Row == _row && Col == _col)
            {
                if (Matrix_value == "Fixed_Toaster")
                {
                    Tween.to(Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET, 0.3f).
                    ease(TweenEquations.easeOutBack).target(Fixed_position.X, Fixed_position.Y - 50).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (color == "" || Matrix_value[Matrix_value.Length-1].ToString() == color)
                {
                    Tween.to(Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET, 0.3f).
                           ease(TweenEquations.easeOutBack).target(Fixed_position.X, Fixed_position.Y - 50).start(GamePlay.Instance.screenManager.tweenManager);
                }
                GamePlay.Instance._is_adjacent_touch[Row, Col] = true;
                _is_found = true;
            }
            return _is_found;
        }
        #endregion

        #endregion
    }
}
