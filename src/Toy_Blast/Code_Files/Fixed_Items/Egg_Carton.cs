/*
 * Models a carton item that shows one more egg per hit on its cell, then launches its three eggs
 * to random plain cells, where each becomes an egg piece. On the third hit CheckForAdjacentColor
 * returns to the first state and queues EggCreate work. Egg_Code picks targets through
 * Generate_Eggs and starts each egg's hop-and-fly tween. Update runs only while is_egg_generated
 * is set; it writes "Move_Easter_Egg" into the board matrix as eggs land. Once the arrival count
 * reaches 3 it hides the eggs back in the carton, removes the queued work and may call
 * Rearrange_finish.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using TweenEngine;
using TweenAccesors;
using Shared;
using System.Xml.Linq;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    /// <summary>
    /// One egg sprite and the board cell it is sent to; the carton keeps three of these and reuses
    /// them between launches.
    /// </summary>
    class SingleEgg
    {
        public TweenTexture2D _image;
        public int row;
        public int col;
    }
    class Egg_Carton : FixedGrid
    {

        /// <summary>
        /// Fixed at three eggs, indexed in the order hits reveal them: index 0 on the first hit, 1
        /// on the second, 2 on the third.
        /// </summary>
        List<SingleEgg> _list_of_target = new List<SingleEgg>();
        /// <summary>
        /// Used twice: as the count of targets chosen while Generate_Eggs runs, then cleared and
        /// reused by Update as the count of landings.
        /// </summary>
        int _generated_eggs;
        /// <summary>
        /// Set by a launch that found targets and cleared when the arrival count reaches 3; Update
        /// does nothing while it is false.
        /// </summary>
        bool is_egg_generated;
        public Egg_Carton(int _row, int _col, string _matrix_value)
        {

            // Takes the next value of the shared static counter as this item's index, sent with
            // its queued EggCreate work.
            Object_in_list = object_index_counter;
            FixedGrid.object_index_counter = object_index_counter + 1;
            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            Fixed_position = Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image = new TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, Vector2(0.65f, 0.65f), 0, Microsoft.Xna.Framework.Color.White, "Egg_Generator");
            // Eggs start at scale zero, so none is visible until a hit reveals it; these offsets
            // are their resting spots in the carton.
            _list_of_target.Add(new SingleEgg() { _image = new TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(-10, 4), Vector2(0f, 0f), 0f, Microsoft.Xna.Framework.Color.White, "Easter_Egg") });
            _list_of_target.Add(new SingleEgg() { _image = new TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(9, 4), Vector2(0f, 0f), 0f, Microsoft.Xna.Framework.Color.White, "Easter_Egg") });
            _list_of_target.Add(new SingleEgg() { _image = new TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(-0.5f, 8), Vector2(0f, 0f), 0f, Microsoft.Xna.Framework.Color.White, "Easter_Egg") });
           }

        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            if (this.Row == _row && this.Col == _col)
            {
                if (this.Matrix_value == "Fixed_Carton_One")
                {
                    this.Matrix_value = "Fixed_Carton_Two";
                    Image.setPosition(Fixed_position.X - 7, Fixed_position.Y);
                    // Saves egg 0's resting spot and moves it to the reveal point (-0.5, 8) from
                    // center. In sequence it then scales up elastically over 0.5 s and slides back
                    // to the saved spot in 0.5 s, while the carton shakes back from 7 pixels left
                    // over 1 s.
                    Microsoft.Xna.Framework.Vector2 pos = _list_of_target[0]._image.getPosition();
                    _list_of_target[0]._image.setPosition(Fixed_position + Vector2(-0.5f, 8));
                    Timeline.createParallel().beginParallel().beginSequence().push(Tween.to(_list_of_target[0]._image, ImageTween.ScaleXY, 0.5f).ease(TweenEquations.easeOutElastic).target(0.33f, 0.33f))
                        .push(Tween.to(_list_of_target[0]._image, ImageTween.Pos_XY, 0.5f).ease(TweenEquations.easeNone).target(pos.X, pos.Y)).end().push(Tween.to(Image, ImageTween.Pos_XY, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).end().start(GamePlay.Instance.screenManager.tweenManager);
                   


                }
                else if (this.Matrix_value == "Fixed_Carton_Two")
                {
                    this.Matrix_value = "Fixed_Carton_Three";
                    Image.setPosition(Fixed_position.X - 7, Fixed_position.Y);
                    // Same reveal as the first hit, applied to egg 1.
                    Microsoft.Xna.Framework.Vector2 pos = _list_of_target[1]._image.getPosition();
                    _list_of_target[1]._image.setPosition(Fixed_position + Vector2(-0.5f, 8));

                    Timeline.createParallel().beginParallel().beginSequence().push(Tween.to(_list_of_target[1]._image, ImageTween.ScaleXY, 0.5f).ease(TweenEquations.easeOutElastic).target(0.33f, 0.33f))
                        .push(Tween.to(_list_of_target[1]._image, ImageTween.Pos_XY, 0.5f).ease(TweenEquations.easeNone).target(pos.X, pos.Y)).end().push(Tween.to(Image, ImageTween.Pos_XY, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).end().start(GamePlay.Instance.screenManager.tweenManager);
                
                }
                else if (this.Matrix_value == "Fixed_Carton_Three")
                {
                    // The third hit returns the state to the first one straight away.
                    this.Matrix_value = "Fixed_Carton_One";
                    Image.setPosition(Fixed_position.X - 7, Fixed_position.Y);
                   
                    // Egg 2 already rests at the reveal point, so it only scales up in place.
                    Timeline.createParallel().beginParallel()
                    .push(Tween.to(_list_of_target[2]._image, ImageTween.ScaleXY, 0.5f).ease(TweenEquations.easeOutElastic).target(0.33f, 0.33f))
                     .push(Tween.to(Image, ImageTween.Pos_XY, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).end().start(GamePlay.Instance.screenManager.tweenManager);
                    // Queues the launch work under this item's cell and index.
                    GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(Row, Col, Work.EggCreate, Object_in_list));
                }
                // Any hit on this cell is marked in _is_adjacent_touch and reported as handled.
                GamePlay.Instance._is_adjacent_touch[this.Row, this.Col] = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Eggs are drawn above the grid layer in list order; hidden eggs still draw, at scale
        /// zero.
        /// </summary>
        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                _list_of_target[i]._image.Draw(spriteBatch,GamePlay.Instance.scale_for_orientation);
            }
        }

        /// <summary>
        /// Recomputes the cell center and places each egg at an offset chosen by the current state;
        /// these offsets differ from the resting spots set in the constructor and after a launch.
        /// </summary>
        public override void UpdateConfiguration()
        {
            Fixed_position = Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image.setPosition(Fixed_position);

            if (Matrix_value == "Fixed_Carton_Four")
            {
                _list_of_target[0]._image.setPosition(Fixed_position + Vector2(-12, -10));
                _list_of_target[2]._image.setPosition(Fixed_position + Vector2(-12, 8));
                _list_of_target[1]._image.setPosition(Fixed_position + Vector2(12, 0));
            }
            else if (Matrix_value == "Fixed_Carton_Two")
            {
                _list_of_target[0]._image.setPosition(Fixed_position + Vector2(-12, 0));
                _list_of_target[2]._image.setPosition(Fixed_position + Vector2(-12, 8));
                _list_of_target[1]._image.setPosition(Fixed_position + Vector2(12, 0));
            }
            else if (Matrix_value == "Fixed_Carton_Three")
            {
                _list_of_target[2]._image.setPosition(Fixed_position + Vector2(-12, 8));
                _list_of_target[0]._image.setPosition(Fixed_position + Vector2(-12, 0));
                _list_of_target[1]._image.setPosition(Fixed_position + Vector2(12, 0));
            }
            else
            {
                // Covers Fixed_Carton_One and any other state value.
                _list_of_target[0]._image.setPosition(Fixed_position + Vector2(-12, 0));
                _list_of_target[1]._image.setPosition(Fixed_position + Vector2(12, 0));
                _list_of_target[2]._image.setPosition(Fixed_position + Vector2(-12, 18));
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            Image.Draw(spriteBatch, GamePlay.Instance.scale_for_orientation);
        }

        public override void Update(int remove_element)
        {
            if (is_egg_generated)
            {
                for (int i = 0; i < _list_of_target.Count; i++)
                {
                    // An egg counts as landed when its position exactly equals its target cell
                    // center, which is where Egg_Code's final tween ends.
                    if (_list_of_target[i]._image.getPosition() == Vector2(GamePlay.leftGap + _list_of_target[i].col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[i].row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
                    {
                        // Stops any tween still driving this egg.
                        GamePlay.Instance.screenManager.tweenManager.killTarget(_list_of_target[i]._image);
                        GamePlay._matrix[_list_of_target[i].row, _list_of_target[i].col] = "Move_Easter_Egg";
                        _generated_eggs++;
                    }
                    // Checked for every egg index, so the reset runs in the same pass that brings
                    // the count to 3.
                    if (_generated_eggs == 3)
                    {
                        is_egg_generated = false;
                        // Puts the eggs back at their constructor resting spots, hidden at scale
                        // zero, ready for the next round of hits.
                        _list_of_target[0]._image.setPosition(Fixed_position.X - 10, Fixed_position.Y + 4);
                        _list_of_target[1]._image.setPosition(Fixed_position + Vector2(9, 4));
                        _list_of_target[2]._image.setPosition(Fixed_position + Vector2(-0.5f, 8));
                        _list_of_target[0]._image.setScale(0f, 0f);
                        _list_of_target[1]._image.setScale(0f, 0f);
                        _list_of_target[2]._image.setScale(0f, 0f);
                        
                        // Removes only the first queued entry at this cell.
                        for (int j=0;j<GamePlay.Instance._listOfMatrixUpdation.Count;j++)
                        {
                            if (this.Row == GamePlay.Instance._listOfMatrixUpdation[j].row && this.Col == GamePlay.Instance._listOfMatrixUpdation[j].col)
                            {
                                GamePlay.Instance._listOfMatrixUpdation.RemoveAt(j);
                                break;
                            }
                        }
                        // Finishes the rearrange step once no queued work remains.
                        if (GamePlay.Instance._listOfMatrixUpdation.Count == 0)
                        {
                            GamePlay.Instance.Rearrange_finish();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Launches the eggs: picks up to three targets; if none is found it gives up this move's
        /// work and leaves the eggs in place. Otherwise the counter is cleared for Update to count
        /// landings. Each egg grows to 0.8 over 1 s while it hops 50 pixels up in 0.25 s and then
        /// flies to its cell in 0.75 s, so growth and flight both end at 1 s.
        /// </summary>
        public void Egg_Code()
        {
            is_egg_generated = true;
            _generated_eggs = 0;
            Generate_Eggs();
            // With no cell to aim at, the carton has no work this move and keeps its eggs.
            if (_generated_eggs == 0)
            {
                is_egg_generated = false;
                DropQueuedWork();
                return;
            }
            _generated_eggs = 0;
            for (int i = 0; i < _list_of_target.Count; i++)
            {
              Timeline.createSequence().beginParallel().push(Tween.to(_list_of_target[i]._image, ImageTween.ScaleXY, 1).ease(TweenEquations.easeNone).target(0.8f, 0.8f)).beginSequence()
                    .push(Tween.to(_list_of_target[i]._image, ImageTween.Pos_XY, 0.25f).ease(TweenEquations.easeNone).target(_list_of_target[i]._image.getPosition().X, _list_of_target[i]._image.getPosition().Y - 50f))
                    .push(Tween.to(_list_of_target[i]._image, ImageTween.Pos_XY, 0.75f).ease(TweenEquations.easeNone).target((GamePlay.leftGap + _list_of_target[i].col * GamePlay.imageWidth + GamePlay.imageWidth / 2), GamePlay.upperGap + _list_of_target[i].row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
                    .end().end().start(GamePlay.Instance.screenManager.tweenManager);
            }

        }

        /// <summary>
        /// Fills egg slots in order with random cells that pass CheckSimpleBlock, one draw per
        /// recursive call, until three are filled or no such cell remains. A missed draw still
        /// recurses, and one cell may be chosen for two eggs. For example, if the first draw hits
        /// and the next two miss, slot 0 is filled and slot 1 is tried again on the fourth call.
        /// </summary>
        public void Generate_Eggs()
        {
            if (_generated_eggs < 3 && GamePlay.AnyCell(GamePlay.Instance.CheckSimpleBlock))
            {
                int row = MainPage.ran.Next(0, GamePlay.rows);
                int col = MainPage.ran.Next(0, GamePlay.cols);

                if (GamePlay.Instance.CheckSimpleBlock(row, col))
                {
                    _list_of_target[_generated_eggs].row = row;
                    _list_of_target[_generated_eggs].col = col;
                    _generated_eggs++;
                }

                this.Generate_Eggs();

            }
        }      
    }
}
