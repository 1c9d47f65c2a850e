/*
 * Drops one tile into the board. The constructor either takes an existing string from
 * `GamePlay._matrix` to slide down, or generates a new one. It works out a start and a landing
 * screen position and starts a bounce tween on the shared tween manager. `Update` is polled with
 * this block's index in `GamePlay._list_of_new_created_blocks`. On landing it writes the string
 * and its companion state (bomb moves, ufo flag, toy flag) into `GamePlay`'s matrices and removes
 * itself from that list. `Draw` renders the sprite, plus a move counter for timer bombs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Shared;
using Microsoft.Xna.Framework.Graphics;
using TweenEngine;
using TweenAccesors;

namespace Toy_Blast.Code_Files
{
    class NewBlock:StaticThing
    {
        string _image_name;
        
        int _texture_index;
        //to load Matrix value when finally added;
        string matrix_index;

        //TweenObject movement
        TweenObject movement;
        public int final_row;
        public int final_col;
        int current_row;

        //Final position of the thing
        Vector2 _final_position;
        float scale;
        /// <summary>
        /// Per-column count of blocks created, indexed by column, so only columns 0 to 8 fit;
        /// nothing in this class resets it. Both constructor branches increment it, so the nth
        /// block made in a column starts n rows above the board and waits n/10 seconds before
        /// falling.
        /// </summary>
        public static int[] _gap = new int[9];
        /// <summary>
        /// -1 means no timer bomb; any other value is the moves remaining, drawn on the tile and
        /// stored in `_bombMovesMatrix` on landing.
        /// </summary>
        int bomb_block_count;
        /// <summary>
        /// False for an existing matrix block sliding down, which must carry its companion state
        /// over from `current_row`.
        /// </summary>
        bool isNewBlock;

        bool isToy;

        /// <summary>
        /// `gap_between_final_and_current` is used only for matrix blocks; a new block lands on
        /// `_current_row` itself.
        /// </summary>
        public NewBlock(int _current_row, int _current_col, int gap_between_final_and_current, bool isMatrix_block = false)
        {
            current_row = _current_row;
            bomb_block_count = -1;
            isNewBlock = !isMatrix_block;

            //To check if a new Block is made or not
            if (isMatrix_block)
            {
                // For example, a block at row 2 with a gap of 3 lands on row 5 in the same column.
                final_row = _current_row + gap_between_final_and_current;
                final_col = _current_col;
                _gap[_current_col]++;
                movement = new TweenObject();
                movement.Equation = TweenEquations.easeNone;
                matrix_index = GamePlay._matrix[_current_row, _current_col];
                //geting Location to drop that block_Matrix
                movement.Location = new Vector2(GamePlay.leftGap + (GamePlay.imageWidth * _current_col) + GamePlay.imageWidth / 2, GamePlay.upperGap + (GamePlay.imageHeight * _current_row) + GamePlay.imageHeight / 2);
                _final_position = new Vector2(GamePlay.leftGap + (GamePlay.imageWidth * final_col) + GamePlay.imageWidth / 2, GamePlay.upperGap + (GamePlay.imageHeight * final_row) + GamePlay.imageHeight / 2);
                
                // An existing timer bomb keeps its remaining move count while falling.
                if (GamePlay.Instance._bombMovesMatrix[_current_row,_current_col] != -1)
                {
                    bomb_block_count = GamePlay.Instance._bombMovesMatrix[_current_row,_current_col];
                }
            }
            else
            {
                final_row = _current_row;
                final_col = _current_col;
                _gap[_current_col]++;
                movement = new TweenObject();
                movement.Equation = TweenEquations.easeNone;
                // Leaves `matrix_index` as "" unless a pet toy is due, in which case random
                // generation below is skipped.
                Toys_Available(_current_row, _current_col);
                
                //to check if there is a new index is created or not;
                if (matrix_index == "")
                {
                    bool is_specific = false;
                    matrix_index = ReturnIndex(_current_col,out is_specific);
                    if (matrix_index.Contains("Block_Bmb"))
                    {
                        // The chosen bomb is replaced by a bomb of a random initial colour and
                        // starts with the level's full move count; `Draw` later reads the last
                        // character of this string as a digit.
                        matrix_index = "Move_Block_Bmb" + GamePlay.Instance._initial_indexes[MainPage.ran.Next(0,GamePlay.Instance._initial_indexes.Count)];
                        bomb_block_count = GamePlay.Instance._bombMovesCount;
                    }
                    else if (matrix_index.Contains("Hat"))
                    {
                        matrix_index = "Move_Hat" + GamePlay.Instance._initial_indexes[MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                    }
                    else if (matrix_index.Contains("Jar") && !is_specific)
                    {
                        // A Jar from a column-specific list is kept as listed; only a randomly
                        // picked Jar is rewritten.
                        matrix_index = "Move_Jar" + GamePlay.Instance._initial_indexes[MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                    }
                    else if (matrix_index.Contains("Crystal"))
                    {
                        matrix_index = "Move_Block_Crystal" + GamePlay.Instance._crystal_indexes[MainPage.ran.Next(0, GamePlay.Instance._crystal_indexes.Count)];
                    }
                    else if(matrix_index.Contains("Fly"))
                    {
                        matrix_index = "Move_Fly_Lock" + GamePlay.Instance._initial_indexes[MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                    }
                    else if (matrix_index == "Move_Toy_Two")
                    {
                        // A `Move_Toy_Two` chosen directly gets a border, as a pet toy from
                        // `Toys_Available` does.
                        GamePlay.Instance.Add_Border(_current_row, _current_col);
                    }
                }
                 // The y value uses `-_gap[col]` after the increment, so it is at least one row
                 // above row 0. For example, with `_gap` at 2 the block starts at `upperGap -
                 // 2*imageHeight + imageHeight/2`.
                 movement.Location = new Vector2(GamePlay.leftGap + (GamePlay.imageWidth * _current_col) + GamePlay.imageWidth/2, GamePlay.upperGap + (GamePlay.imageHeight * (-_gap[_current_col]) )+ GamePlay.imageHeight / 2);
                _final_position = new Vector2(GamePlay.leftGap + (GamePlay.imageWidth * final_col) + GamePlay.imageWidth / 2, GamePlay.upperGap + (GamePlay.imageHeight * final_row) + GamePlay.imageHeight / 2);
            }
            // Timer bombs use texture 13 and a "Timer_" prefixed sprite name; other blocks take
            // both from the mapping data.
            if (bomb_block_count != -1)
            {
                _image_name = "Timer_" + GamePlay.Instance._image_mapping_data[matrix_index].image_name;
                _texture_index = 13;
            }
            else
            {
                _image_name = GamePlay.Instance._image_mapping_data[matrix_index].image_name;
                _texture_index = GamePlay.Instance._image_mapping_data[matrix_index].texture_index;
            }
            scale = GamePlay.Instance._image_mapping_data[matrix_index].scale;

           // A 0.5 s bounce with a delay of `_gap/10`, so the third block in a column waits 0.3 s
           // and blocks in one column land one after another.
           Tween.to(movement, AllTween.Pos_XY, 0.5f).target(_final_position.X, _final_position.Y).ease(TweenEquations.easeOutBounce).Delay((float)_gap[_current_col]/ 10).start(GamePlay.Instance.screenManager.tweenManager);

            isToy = false;

            // Toys are drawn without the bomb counter and are marked in `_is_toy_matrix` when they
            // land.
            if (matrix_index == "Move_Toy_One" || matrix_index == "Move_Toy_Two" || matrix_index == "Move_Toy_Three" || matrix_index== "Move_Toy_Four")
            {
                isToy = true;
            }
        }

        public void Start()
        {

        }
        /// <summary>
        /// `remove` must be this block's current index in `_list_of_new_created_blocks`. After
        /// `RemoveAt`, later entries shift down by one.
        /// </summary>
        public void Update(int remove)
        {
            // Exact vector equality, so landing is detected only when the tween ends exactly on
            // `_final_position`.
            if (movement.Location == _final_position)
            {
                if (isNewBlock)
                {
                    //to set matrix new value on old_vlaue
                    GamePlay._matrix[final_row, final_col] = matrix_index;
                    // A new block writes its own bomb count (-1 when it is not a bomb) and clears
                    // the ufo flag of the landing cell.
                    GamePlay.Instance._bombMovesMatrix[final_row, final_col] = bomb_block_count;
                    GamePlay.Instance._ufo_matrix[final_row, final_col] = false;
                    GamePlay.Instance._is_toy_matrix[final_row, final_col] = isToy;
                }
                else
                {
                    GamePlay._matrix[final_row, final_col] = matrix_index;
                    // Each companion value is copied from the source row before the source cell is
                    // reset to its empty value.
                    GamePlay.Instance._bombMovesMatrix[final_row,final_col] = GamePlay.Instance._bombMovesMatrix[current_row,final_col];
                    GamePlay.Instance._bombMovesMatrix[current_row, final_col] = -1;
                    GamePlay.Instance._ufo_matrix[final_row, final_col] = GamePlay.Instance._ufo_matrix[current_row, final_col];
                    GamePlay.Instance._ufo_matrix[current_row, final_col] = false;
                    GamePlay.Instance._is_toy_matrix[final_row, final_col] = GamePlay.Instance._is_toy_matrix[current_row, final_col];
                    GamePlay.Instance._is_toy_matrix[current_row, final_col] = false;
                }
                GamePlay.Instance._list_of_new_created_blocks.RemoveAt(remove);
            }
        }


        /// <summary>
        /// Resets `matrix_index` to "". It produces a pet toy only when all of these hold: the
        /// column is allowed (there is no restriction list, or the list contains `col`), toy
        /// generation is on, pets remain, and the counter has reached its maximum.
        /// </summary>
        private void Toys_Available(int row , int col)
        {
            matrix_index = "";
            if (GamePlay.Instance.specific_column_for_toys.Count > 0 && !GamePlay.Instance.specific_column_for_toys.Contains(col))
            {
                return;
            }
            if (GamePlay.is_generate_toys && GamePlay.Instance.pet_rescued_count > 0 && GamePlay.Instance.counter_for_generate_toys == GamePlay.Instance.max_counter_for_toys)
            {
                if (GamePlay.Instance._pet_generate_indexes.Count > 0)
                {
                    // Each picked pet string is removed from the list, so each entry spawns at
                    // most once.
                    int index = MainPage.ran.Next(0, GamePlay.Instance._pet_generate_indexes.Count);
                    matrix_index = GamePlay.Instance._pet_generate_indexes[index];
                    GamePlay.Instance.pet_rescued_count--;
                    GamePlay.Instance.Add_Border(row, col);
                    // Resetting the counter means the next toy waits until the counter again
                    // equals `max_counter_for_toys`.
                    GamePlay.Instance.counter_for_generate_toys = 0;
                    GamePlay.Instance._pet_generate_indexes.RemoveAt(index);
                }
                if (GamePlay.Instance._pet_generate_indexes.Count == 0)
                {
                    // With no pet strings left, toy generation is switched off for every block.
                    GamePlay.is_generate_toys = false;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch , float orientation_scale)
        {
            if (isToy)
            {
                // Toys stop after the sprite, so no counter text is drawn over them.
                spriteBatch.Draw(LevelPage.Instance._textures[_texture_index], movement.Location, GamePlay._sprites[_image_name]._source, Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, scale * orientation_scale, SpriteEffects.None, 0);
                return;
            }
            spriteBatch.Draw(LevelPage.Instance._textures[_texture_index], movement.Location, GamePlay._sprites[_image_name]._source, Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, scale*orientation_scale, SpriteEffects.None, 0);

            if (bomb_block_count != -1)
            {
                string count_text = "" + bomb_block_count;
                // The last character of a bomb string is parsed as a 1-based colour number; for
                // example, a string ending in "3" selects `_timer_bomb_moves_color_actual[2]`. A
                // non-digit last character would make `Convert.ToInt32` throw.
                int index = Convert.ToInt32((matrix_index[matrix_index.Length-1]).ToString());
                // The text is scaled to 0.4 times `scale_for_orientation`. The horizontal offset
                // reduces to minus half the scaled text width, which centres it on the tile.
                // Vertically it is centred, then pushed 10 scaled pixels down.
                spriteBatch.DrawString(GameScreen.gameFont, count_text, movement.Location + new Vector2(-GamePlay.imageWidth/2 + ((GamePlay.imageWidth - 0.4f * GamePlay.Instance.scale_for_orientation * GameScreen.gameFont.MeasureString(count_text).X)/2), -GamePlay.imageHeight / 2 + (GamePlay.imageHeight - 0.4f * GamePlay.Instance.scale_for_orientation* GameScreen.gameFont.MeasureString(count_text).Y)/2 + 10 * GamePlay.Instance.scale_for_orientation), GamePlay.Instance._timer_bomb_moves_color_actual[index - 1], 0, new Vector2(0, 0), 0.4f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);
            }
        }

        //Select Random Index or Index with some degree of probabiity
        private string ReturnIndex(int specific_column ,out bool is_specific)
        {
            // A column listed in `specific_colmun_element` always takes a uniform pick from its
            // own list. That pick ignores both budgets and sets `is_specific`.
            is_specific = false;
            if (GamePlay.Instance.specific_colmun_element.ContainsKey(specific_column))
            {
                List<string> list_of_element = GamePlay.Instance.specific_colmun_element[specific_column];
                string element = list_of_element[MainPage.ran.Next(0,list_of_element.Count)];
                is_specific = true;
                return element;
            }
            //select main colors
            string index = GamePlay.Instance._random_indexes[MainPage.ran.Next(0, GamePlay.Instance._random_indexes.Count)];

            // Two optional budgets limit a random pick: `_remaining_new_resource_count` (how many
            // more may spawn) and `_max_element_in_board`. A missing key means that budget is
            // unlimited. An exhausted pick recurses to draw again; for example, a remaining count
            // of 2 with a board cap of 0 retries.
            if (GamePlay.Instance._remaining_new_resource_count.ContainsKey(index))
            {
                if (GamePlay.Instance._remaining_new_resource_count[index] > 0)
                {
                    if (GamePlay.Instance._max_element_in_board.ContainsKey(index))
                    {
                        if (GamePlay.Instance._max_element_in_board[index] > 0)
                        {
                            // Both budgets are spent together, and only when both allow the pick.
                            GamePlay.Instance._max_element_in_board[index] -= 1;
                            GamePlay.Instance._remaining_new_resource_count[index] -= 1;
                            return index;
                        }
                        else
                        {
                           return ReturnIndex(specific_column , out is_specific);
                        }
                    }
                    else
                    {
                        // With no board cap, only the remaining spawn count is spent.
                        GamePlay.Instance._remaining_new_resource_count[index] -= 1;
                        return index;
                    }
                }
                else
                {
                    return ReturnIndex(specific_column, out is_specific);
                }
            }
            else
            {
                if (GamePlay.Instance._max_element_in_board.ContainsKey(index))
                {
                    if (GamePlay.Instance._max_element_in_board[index] > 0)
                    {
                        GamePlay.Instance._max_element_in_board[index] -= 1;
                        return index;
                    }
                    else
                    {
                        return ReturnIndex(specific_column, out is_specific);
                    }
                }
                else
                {
                    return index;
                }
            }
        }

    }
}
