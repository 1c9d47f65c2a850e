/*
 * Animates the exchange of two adjacent board cells' contents and commits the exchange to the
 * matrix when the animation ends. The constructor picks the partner cell: the one above, or for a
 * crab, the neighbor in the given direction. It saves both matrix values, blanks both cells and
 * starts a one-second tween of an offset. While the tween runs, Draw paints both saved pieces
 * sliding toward each other's cells. Update writes each saved value into the other cell and
 * returns true once the offset reaches its end value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TweenAccesors;
using TweenEngine;
using Toy_Blast.Code_Files;
using Shared;

namespace Toy_Blast.Code_Files
{
    class SwapObjects : StaticThing
    {
        /// <summary>
        /// Cell that owns this swap, followed by its partner cell.
        /// </summary>
        public int _current_row;
        public int _current_col;
        public int _swap_row;
        public int _swap_col;
        /// <summary>
        /// Matrix values saved before both cells are blanked; Draw reads them for the sprites and
        /// Update writes them back crossed.
        /// </summary>
        string _current_matrix_index;
        string _swap_matrix_index;
        /// <summary>
        /// Offset from each cell's center, tweened from zero to _final; the partner piece is drawn
        /// plus it and this cell's piece minus it.
        /// </summary>
        TweenObject _movement;
        Vector2 _final;
        public SwapObjects(int _row, int _col, bool isCrab = false, string direction = "")
        {
            _current_row = _row;
            _current_col = _col;
            if (isCrab)
            {
                // Direction picks the partner cell and the end offset that carries the partner's
                // piece onto this cell: for "D" the partner is below and the offset ends one cell
                // height upward.
                switch (direction)
                {
                    case "D":
                        _movement = new TweenObject();
                        _movement.Location = Vector2(0,0);
                        _movement.Equation = TweenEquations.easeOutBack;
                        _final = Vector2(0, -GamePlay.imageHeight);
                        _swap_row = _row + 1;
                        _swap_col = _col;
                        break;
                    case "U":
                        _movement = new TweenObject();
                        _movement.Location = Vector2(0, 0);
                        _movement.Equation = TweenEquations.easeOutBack;
                        _final = Vector2(0, GamePlay.imageHeight);
                        _swap_row = _row - 1;
                        _swap_col = _col;
                        break;
                    case "L":
                        _movement = new TweenObject();
                        _movement.Location = Vector2(0, 0);
                        _movement.Equation = TweenEquations.easeOutBack;
                        _final = Vector2(GamePlay.imageWidth, 0);
                        _swap_row = _row;
                        _swap_col = _col - 1;
                        break;
                    case "R":
                        _movement = new TweenObject();
                        _movement.Location = Vector2(0, 0);
                        _movement.Equation = TweenEquations.easeOutBack;
                        _final = Vector2(-GamePlay.imageWidth, 0);
                        _swap_row = _row;
                        _swap_col = _col + 1;
                        break;
                }
               
            }
            else
            {
                // Without a crab, the partner is the cell above, and Initialize sets an end offset
                // of one cell height downward.
                _swap_row = _row - 1;
                _swap_col = _col;
                Initialize();
            }
                
            _current_matrix_index = GamePlay._matrix[_current_row, _current_col];
            _swap_matrix_index = GamePlay._matrix[_swap_row, _swap_col];
            // Both cells read "Blank" in the matrix until Update writes the swapped values.
            GamePlay._matrix[_current_row, _current_col] = "Blank";
            GamePlay._matrix[_swap_row, _swap_col] = "Blank";
            // Hands the offset, its end value and a duration of 1 second to GamePlay.UpdateTween.
            GamePlay.Instance.UpdateTween(_movement, AllTween.Pos_XY, 1f, _final);
        }

        void Initialize()
        {
            _movement = new TweenObject();
           _movement.Location = Vector2(0, 0);
            _movement.Equation = TweenEquations.easeOutBack;
            _final = Vector2(0, GamePlay.imageHeight);
        }
        public bool Update()
        {
            // Holds only once the offset exactly equals _final; until then the method returns
            // false each frame.
            if (_movement.Location == _final)
            {
                GamePlay.Instance.screenManager.tweenManager.killTarget(_movement);
                GamePlay._matrix[_swap_row, _swap_col] = _current_matrix_index;
                GamePlay._matrix[_current_row, _current_col] = _swap_matrix_index;
                return true;
            }
            return false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The sprite key joins the cell's block type with the piece's image name; texture and
            // scale come from the same mapping entry.
            string _key = GamePlay._block_type_matrix[_swap_row, _swap_col] + GamePlay.Instance._image_mapping_data[_swap_matrix_index].image_name;
            int texture_index = GamePlay.Instance._image_mapping_data[_swap_matrix_index].texture_index;
            float scale = GamePlay.Instance._image_mapping_data[_swap_matrix_index].scale * GamePlay.Instance.scale_for_orientation;
            // Partner piece drawn at its own cell center plus the offset, so it ends over this
            // cell.
            spriteBatch.Draw(GamePlay.Instance._assets[texture_index], Vector2(GamePlay.leftGap + _swap_col * GamePlay.imageWidth  + GamePlay.imageWidth / 2, GamePlay.upperGap + _swap_row * GamePlay.imageHeight + GamePlay.imageHeight / 2) + _movement.Location, GamePlay._sprites[_key]._source, Color.White, GamePlay._sprites[_key].angle, GamePlay._sprites[_key].center, scale, SpriteEffects.None, 0f);

            _key = GamePlay._block_type_matrix[_current_row, _current_col] + GamePlay.Instance._image_mapping_data[_current_matrix_index].image_name;
            texture_index = GamePlay.Instance._image_mapping_data[_current_matrix_index].texture_index;
            scale = GamePlay.Instance._image_mapping_data[_current_matrix_index].scale * GamePlay.Instance.scale_for_orientation;
            // This cell's piece moves by the negated offset, ending over the partner cell.
            spriteBatch.Draw(GamePlay.Instance._assets[texture_index], Vector2(GamePlay.leftGap + _current_col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _current_row * GamePlay.imageHeight + GamePlay.imageHeight / 2) - _movement.Location, GamePlay._sprites[_key]._source, Color.White, GamePlay._sprites[_key].angle, GamePlay._sprites[_key].center, scale, SpriteEffects.None, 0f);

        }


    }
}
