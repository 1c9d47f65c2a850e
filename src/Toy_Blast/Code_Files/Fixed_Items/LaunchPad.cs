/*
 * Runs a launch pad cell that charges through three states as matches hit it and, once fully
 * charged, fires a rocket toy onto a random cell that passes CanLand. CheckForAdjacentColor steps
 * Matrix_value from Fixed_LaunchPad_One to Two to Three, and at Three it queues a RocketToy entry
 * in GamePlay's _listOfMatrixUpdation. Rocket_Toy_Creation then picks a landing cell through
 * Generate_Rocket_Toy and tweens the image there. Update detects the arrival, writes the toy into
 * GamePlay._matrix and removes the queued entry, and it calls Rearrange_finish once the queue is
 * empty. _final_row and _final_col carry the landing cell between these calls and are -1 while no
 * cell is chosen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Plugin.InAppBilling.Abstractions;
using TweenEngine;
using Shared;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    class LaunchPad : FixedGrid
    {
        #region variables
        /// <summary>
        /// Landing cell of the current rocket, with -1 meaning none is chosen. Rocket_Toy_Creation
        /// tests only _final_row &lt; 0, and other pads read both values through
        /// CheckForAlreadyExist so they avoid a cell this pad has claimed.
        /// </summary>
        public int _final_row = -1;
        public int _final_col = -1;
        #endregion

        #region functions

        #region constructor
        public LaunchPad(int _row, int _col, string _matrix_value) : base()
        {
            // Takes the current object_index_counter as this item's index, which a queued
            // MatrixUpdateObjects entry carries, then advances the counter for the next item.
            Object_in_list = object_index_counter;
            object_index_counter++;
            this.Row = _row;
            this.Col = _col;
            this.Matrix_value = _matrix_value;
            // The pad rests 5 px below the cell centre, e.g. with upperGap 100, imageHeight 60 and
            // row 2, Y = 100 + 120 + 30 + 5 = 255. UpdateConfiguration repeats this formula, so
            // the two must stay in step.
            this.Fixed_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth +
                GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2 + 5);
            this.Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], this.Fixed_position, new Vector2(0.55f, 0.55f), 0, new Color(255, 255, 255, 255), "LaunchPad_0");
        }
        #endregion

        #region update Function
        public override void Update(int remove_element)
        {
            // Arrival is exact equality with the cell centre, without the 5 px pad offset, which
            // is the point Rocket_Toy_Creation tweens to. Both formulas must match or the landing
            // is never seen.
            if (Image.getPosition() == new Vector2(GamePlay.leftGap + _final_col * GamePlay.imageWidth +
                GamePlay.imageWidth / 2, GamePlay.upperGap + _final_row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
            {
                // The flight tween is stopped before the image snaps back to the pad.
                GamePlay.Instance.screenManager.tweenManager.killTarget(Image);
                Image.setPosition(Fixed_position.X, Fixed_position.Y);
                Image.SetImagename("LaunchPad_0");
                // Landing discharges the pad back to state One and turns the landing cell into a
                // Move_Toy_Five piece.
                Matrix_value = "Fixed_LaunchPad_One";
                GamePlay._matrix[_final_row, _final_col] = "Move_Toy_Five";
                GamePlay.Instance.Add_Border(_final_row, _final_col);
                // Clearing the landing cell stops the next Update from matching again.
                _final_row = -1;
                _final_col = -1;
                // Only the first queued entry for this pad's cell is removed, which is the one
                // added at state Three.
                for (int i = 0; i < GamePlay.Instance._listOfMatrixUpdation.Count; i++)
                {
                    if (this.Row == GamePlay.Instance._listOfMatrixUpdation[i].row && this.Col == GamePlay.Instance._listOfMatrixUpdation[i].col)
                    {
                        GamePlay.Instance._listOfMatrixUpdation.RemoveAt(i);
                        break;
                    }
                }
                // Rearrange_finish runs once the queue has emptied, whichever queued item finishes
                // last.
                if (GamePlay.Instance._listOfMatrixUpdation.Count == 0)
                {
                    GamePlay.Instance.Rearrange_finish();
                }
            }
        }
        #endregion
        #region update Configuration
        /// <summary>
        /// Restores each state's offset after a layout change. One sits at Fixed_position, and Two
        /// sits 7 px up (the +8 then -15 of the One to Two step). Three sits 3 px up and bobs to 7
        /// px up (the +4 and -4 yoyo of the Two to Three step).
        /// </summary>
        public override void UpdateConfiguration()
        {
            Fixed_position = new Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth +
                GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2 + 5);//Calculating fixed position of Checkboard box.
            if (Matrix_value == "Fixed_LaunchPad_One")
            {
                Image.setPosition(Fixed_position);
            }
            else if (Matrix_value == "Fixed_LaunchPad_Two")
            {
                Image.setPosition(Fixed_position.X, Fixed_position.Y - 7);
            }
            else if (Matrix_value == "Fixed_LaunchPad_Three")
            {
                // The old bob is killed first so that only one yoyo tween drives the image.
                GamePlay.Instance.screenManager.tweenManager.killTarget(Image);
                Image.setPosition(Fixed_position.X, Fixed_position.Y - 3);
                Tween.to(Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET,
                               0.1f).ease(TweenEquations.easeNone).target(Image.getPosition().X,
                               Image.getPosition().Y - 4).repeatYoyo(10000, 0).start(GamePlay.Instance.screenManager.tweenManager);
            }
        }
        #endregion

        #region draw Function
        /// <summary>
        /// Draws back to front: the LaunchPad_1 sprite at the fixed place, then the moving image,
        /// then LaunchPad_3 over it, so the image sits inside the pad. Both static layers borrow
        /// the image's texture, colour, rotation and scale.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Image._image, Fixed_position,
                GamePlay._sprites["LaunchPad_1"]._source, Image.getColor(),
                GamePlay._sprites["LaunchPad_1"].angle + Image.getRotation(),
                GamePlay._sprites["LaunchPad_1"].center, Image.getScale() * GamePlay.Instance.scale_for_orientation,
                SpriteEffects.None, 0f);
            Image.Draw(spriteBatch, GamePlay.Instance.scale_for_orientation);
            spriteBatch.Draw(Image._image, Fixed_position,
                GamePlay._sprites["LaunchPad_3"]._source, Image.getColor(),
                GamePlay._sprites["LaunchPad_3"].angle + Image.getRotation(),
                GamePlay._sprites["LaunchPad_3"].center, Image.getScale() * GamePlay.Instance.scale_for_orientation,
                SpriteEffects.None, 0f);
            base.Draw(spriteBatch);
        }
        #endregion

        #region Function for check block exists
        /// <summary>
        /// Reacts only when the hit cell is this pad's own, and ignores color and matrixValue. One
        /// to Two bounces the image from 8 px down to 7 px up over 1 s. Two to Three starts a 0.1 s
        /// yoyo between 3 and 7 px up. Each further hit at Three queues another RocketToy entry.
        /// Any hit marks the cell in _is_adjacent_touch and returns true.
        /// </summary>
        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            bool _is_found = false;
            if (Row == _row && Col == _col)
            {
                if (Matrix_value == "Fixed_LaunchPad_One")
                {
                    Matrix_value = "Fixed_LaunchPad_Two";
                    Image.SetImagename("LaunchPad_2");
                    Image.setPosition(Image.getPosition().X, Image.getPosition().Y + 8);
                    Tween.to(Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET, 1f).
                           ease(TweenEquations.easeOutBounce).target(Image.getPosition().X, this.Image.getPosition().Y - 15).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_LaunchPad_Two")
                {
                    Matrix_value = "Fixed_LaunchPad_Three";
                    Image.setPosition(Image.getPosition().X, Image.getPosition().Y + 4);
                    Tween.to(Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET,
                               0.1f).ease(TweenEquations.easeNone).target(Image.getPosition().X,
                               Image.getPosition().Y - 4).repeatYoyo(10000, 0).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_LaunchPad_Three")
                {
                    GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(_row, _col, Work.RocketToy, this.Object_in_list));
                }
                GamePlay.Instance._is_adjacent_touch[Row, Col] = true;
                _is_found = true;
            }
            return _is_found;
        }
        #endregion

        #region function for rocket code
        public void Rocket_Toy_Creation()
        {
            GamePlay.Instance.canDetectTouch = false;
            this.Generate_Rocket_Toy();
            // With no cell to land on, the pad has no work this move and stays charged.
            if (_final_row < 0)
            {
                DropQueuedWork();
                return;
            }
            // Flies for 2 s with easeOutCubic through a waypoint 200 px above the current spot,
            // ending at the landing cell's centre that Update waits for.
            Tween.to(Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET, 2).
                ease(TweenEquations.easeOutCubic).target(_final_col * GamePlay.imageWidth + GamePlay.leftGap + GamePlay.imageWidth / 2, _final_row * GamePlay.imageHeight + GamePlay.upperGap + GamePlay.imageHeight / 2).
               waypoint(Image.getPosition().X, this.Image.getPosition().Y - 200).start(GamePlay.Instance.screenManager.tweenManager);
        }

        #endregion

        #region Function for Generation of Rocket Toy
        /// <summary>
        /// Picks random cells until one passes CanLand. A miss recurses only while GamePlay.AnyCell
        /// reports a cell passing CanLand. When it reports none, the finals stay unchanged, which
        /// Rocket_Toy_Creation reads as no target.
        /// </summary>
        public void Generate_Rocket_Toy()
        {
            int row = MainPage.ran.Next(0, GamePlay.rows);
            int col = MainPage.ran.Next(0, GamePlay.cols);
            if (CanLand(row, col))
            {
                _final_row = row;
                _final_col = col;
            }
            else if (GamePlay.AnyCell(CanLand))
                Generate_Rocket_Toy();
        }

        /// <summary>
        /// A rocket toy lands on a plain cube above the two lowest rows, where no other toy is
        /// headed, in no launch pad's column and in no crab's way.
        /// </summary>
        private bool CanLand(int _row, int _col)
        {
            // With 9 rows, for example, rows - 2 leaves only rows 0 to 6 eligible.
            return GamePlay.Instance.CheckSimpleBlock(_row, _col) && _row < GamePlay.rows - 2 && !CheckForAlreadyExist(_row, _col) && !CheckForColumn(_col) && !CheckForCrabExist(_row, _col);
        }
        #endregion

        #region Function for check rocket is already exist
        /// <summary>
        /// Only pads in state Three are checked, and a cell matching one of their landing cells is
        /// rejected.
        /// </summary>
        private bool CheckForAlreadyExist(int _row, int _col)
        {
            bool _already_exist = false;
            for (int i = 0; i < GamePlay.Instance._list_of_fixed_items.Count; i++)
            {
                if (GamePlay.Instance._list_of_fixed_items[i].Matrix_value == "Fixed_LaunchPad_Three")
                {
                    if (_row == (GamePlay.Instance._list_of_fixed_items[i] as LaunchPad)._final_row &&
                        _col == (GamePlay.Instance._list_of_fixed_items[i] as LaunchPad)._final_col)
                    {
                        _already_exist = true;
                        break;
                    }
                }
            }
            return _already_exist;
        }
        #endregion

        #region function for check crab exist
        /// <summary>
        /// Rejects a cell that is either the current cell or the swap cell of any entry in
        /// _listofSwapObjects.
        /// </summary>
        private bool CheckForCrabExist(int _row, int _col)
        {
            bool _is_found = false;
            for (int i = 0; i < GamePlay.Instance._listofSwapObjects.Count; i++)
            {
                if ((_row == GamePlay.Instance._listofSwapObjects[i]._current_row && _col == GamePlay.Instance._listofSwapObjects[i]._current_col) ||
                   (_row == GamePlay.Instance._listofSwapObjects[i]._swap_row && _col == GamePlay.Instance._listofSwapObjects[i]._swap_col))
                {
                    _is_found = true;
                    break;
                }
            }
            return _is_found;
        }
        #endregion

        #region function for check column exist
        /// <summary>
        /// Rejects any column holding a fixed item whose Matrix_value contains "Pad", this pad's
        /// own column included.
        /// </summary>
        private bool CheckForColumn(int _col)
        {
            bool _is_found = false;
            for (int i = 0; i < GamePlay.Instance._list_of_fixed_items.Count; i++)
            {
                if (GamePlay.Instance._list_of_fixed_items[i].Matrix_value.Contains("Pad"))
                {
                    if (_col == GamePlay.Instance._list_of_fixed_items[i].Col)
                    {
                        _is_found = true;
                        break;
                    }
                }
            }
            return _is_found;
        } 
        #endregion
        #endregion
    }
}
