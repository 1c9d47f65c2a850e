/*
 * Models a board item that charges in three steps as its cell is hit, then fires up to three balls
 * at random cells and turns each landing cell into a ball piece. CheckForAdjacentColor raises the
 * charge with each hit, and the hit received at the third level queues NutCreate work in
 * GamePlay's update list. Nut_Code picks targets through Generate_Nuts and starts their flight
 * tweens. Update then watches each flight and writes "Move_Beach" into the board matrix as a ball
 * lands. Once the last ball lands it resets to the first state, removes the queued work and may
 * call Rearrange_finish. DrawUpperLayer shows the rings and the flying balls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    class Canon : FixedGrid
    {

        /// <summary>
        /// Balls in flight, each with its target cell and a tweened position; an entry is removed
        /// when its ball lands, and one cell can appear twice because Generate_Nuts does not check
        /// for repeats.
        /// </summary>
        List<Bubble_Shoot> _list_of_target = new List<Bubble_Shoot>();
        /// <summary>
        /// Three ring animations, one per charge level; only the first ring_count of them are
        /// updated and drawn.
        /// </summary>
        List<Xml_Animation> _round_animation = new List<Xml_Animation>();
        /// <summary>
        /// Only Location.X is read, as the draw scale of the flying balls: 0.22 at rest, tweened
        /// toward 0.6 by Nut_Code while they fly.
        /// </summary>
        TweenObject scale = new TweenObject();
        /// <summary>
        /// Ball image drawn over the cannon while it is charged; Nut_Code sets its scale to zero to
        /// hide it.
        /// </summary>
        TweenTexture2D _ball;
        /// <summary>
        /// Count of targets Generate_Nuts has accepted in the current firing, capped at 3.
        /// </summary>
        int _generated_ball;
        /// <summary>
        /// Charge level, 0 to 3, which also sets how many rings are updated and drawn.
        /// </summary>
        int ring_count;

        public Canon(int _row, int _col, string _matrix_value)
        {

            ring_count = 0;
            // Takes the next value of the shared static counter as this item's index, which is
            // passed along with its queued work.
            Object_in_list = object_index_counter;
            FixedGrid.object_index_counter = object_index_counter + 1;
            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            // Center of the item's cell: with leftGap 20 and imageWidth 60, column 2 gives x = 20
            // + 120 + 30 = 170; y follows the same rule with upperGap and imageHeight.
            Fixed_position = Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image = new TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, Vector2(0.5f, 0.5f), 0, Color.White, "Cannon_1");
            _ball = new TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, Vector2(0.22f, 0.22f), MathHelper.ToRadians(0), Color.White, "Beach_Ball");
            // Three separate ring instances, so each can be drawn at its own rotation.
            _round_animation.Add(new Xml_Animation(Fixed_position, "cloningMachineRings_", true));
            _round_animation.Add(new Xml_Animation(Fixed_position, "cloningMachineRings_", true));
            _round_animation.Add(new Xml_Animation(Fixed_position, "cloningMachineRings_", true));
            scale.Location = Vector2(0.22f, 0f);
        }

        /// <summary>
        /// Runs the visible ring animations and, while balls are in flight, handles their landings.
        /// </summary>
        public override void Update(int remove_element)
        {
            
            for (int i =0;i<ring_count;i++)
            {
                _round_animation[i].Update();
            }
           
            for (int i=0;i<_list_of_target.Count;i++)
            {
                // A ball has landed once its tweened position exactly equals its target cell
                // center, the point Nut_Code tweens it to.
                if (_list_of_target[i]._position.Location == Vector2(GamePlay.leftGap + _list_of_target[i].col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[i].row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
                {
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_list_of_target[i]);
                    // Places the delivered ball as a piece in the board matrix.
                    GamePlay._matrix[_list_of_target[i].row, _list_of_target[i].col] = "Move_Beach";
                    _list_of_target.RemoveAt(i);
                    // Steps back so the element that shifted into slot i is not skipped.
                    i--;
                }
                
                
                // This check sits inside the loop, so the reset runs only in the frame the last
                // ball is removed, not when the list starts out empty.
                if (_list_of_target.Count == 0)
                {
                    GamePlay.Instance.screenManager.tweenManager.killTarget(scale);
                    scale.Location = Vector2(0.22f, 0f);
                    ring_count = 0;
                    Matrix_value = "Fixed_Canon_One";
                    // Removes only the first queued entry at this cell.
                    for (int j = 0; j < GamePlay.Instance._listOfMatrixUpdation.Count; j++)
                    {
                        if (this.Row == GamePlay.Instance._listOfMatrixUpdation[j].row && this.Col == GamePlay.Instance._listOfMatrixUpdation[j].col)
                        {
                            GamePlay.Instance._listOfMatrixUpdation.RemoveAt(j);
                            break;
                        }
                    }
                    // The rearrange step finishes only when no queued work remains and neither ice
                    // creation nor crystal change is in progress.
                    if (GamePlay.Instance._listOfMatrixUpdation.Count == 0 && !GamePlay.Instance.isCreateIce && !GamePlay.Instance.isCrystalChange)
                    {
                        GamePlay.Instance.Rearrange_finish();
                    }

                }
            }
        
        }	

        public override void UpdateConfiguration()
        {
            Fixed_position = Vector2( GamePlay.leftGap + Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image.setPosition(Fixed_position);
        }
            

            /// <summary>
            /// Reacts only to a hit on its own cell. Each hit raises the charge one level, swaps
            /// the cannon image and shifts it 7 pixels left, then tweens it back with an elastic
            /// ease. At level Three, Matrix_value is left unchanged and the hit queues NutCreate
            /// work with this item's index. Every hit on the cell marks it in _is_adjacent_touch
            /// and returns true; a hit elsewhere returns false.
            /// </summary>
            public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
            {
                if (this.Row == _row && this.Col == _col)
                {
                    if (this.Matrix_value == "Fixed_Canon_One")
                    {
                        ring_count = 1;
                        // Restores the ball's size after Nut_Code shrank it to zero.
                        _ball.setScale(0.22f, 0.22f);
                        Image.SetImagename("Cannon_2");
                        this.Matrix_value = "Fixed_Canon_Two";
                        Image.setPosition(Fixed_position.X - 7, Fixed_position.Y);
                        Timeline.createParallel().beginParallel().push(Tween.to(Image, ImageTween.Pos_XY, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);

                    }
                    else if (this.Matrix_value == "Fixed_Canon_Two")
                    {
                        ring_count = 2;
                        Image.SetImagename("Cannon_3");
                        this.Matrix_value = "Fixed_Canon_Three";
                        Image.setPosition(Fixed_position.X - 7, Fixed_position.Y);
                        Timeline.createParallel().beginParallel().push(Tween.to(Image, ImageTween.Pos_XY, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                    }
                    else if (this.Matrix_value == "Fixed_Canon_Three")
                    {
                        ring_count = 3;
                        Image.SetImagename("Cannon_4");
                        Image.setPosition(Fixed_position.X - 7, Fixed_position.Y);
                        Timeline.createParallel().beginParallel().push(Tween.to(Image, ImageTween.Pos_XY, 0.5f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                        GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(Row, Col, Work.NutCreate, Object_in_list));
                    }
                    GamePlay.Instance._is_adjacent_touch[this.Row, this.Col] = true;
                    return true;
                }
                return false;
            }
        public override void Draw(SpriteBatch spriteBatch)
        {
            Image.Draw(spriteBatch,GamePlay.Instance.scale_for_orientation);
        }

        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            // The same ball image is drawn once per ring; ring i is rotated 45 * i degrees, so
            // three rings sit at 0, 45 and 90 degrees.
            for (int i = 0; i < ring_count; i++)
            {
                _ball.Draw(spriteBatch,GamePlay.Instance.scale_for_orientation);
                _round_animation[i].Draw(spriteBatch, MathHelper.ToRadians(45*i), Fixed_position, 0.6f);
            }
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                // Flying balls are drawn straight from the shared sprite sheet at their tweened
                // positions, all sized by scale.Location.X.
                spriteBatch.Draw(GamePlay.Instance._assets[13], _list_of_target[i]._position.Location, GamePlay._sprites["Beach_Ball"]._source, Color.White, GamePlay._sprites["Beach_Ball"].angle, GamePlay._sprites["Beach_Ball"].center, scale.Location.X * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Fires the charge: picks up to three targets and starts a one-second linear flight from
        /// the cannon's center to each target's cell center. It also grows the ball scale and
        /// empties the rings. Matrix_value is left as it is; Update returns it to the first state
        /// after the last ball lands.
        /// </summary>
        public void Nut_Code()
        {
            Image.SetImagename("Cannon_1");
            _generated_ball = 0;
            Generate_Nuts();
            // With no cell to aim at, the machine has no work this move and stays charged.
            if (_list_of_target.Count == 0)
                DropQueuedWork();
            for (int i = 0; i < _list_of_target.Count; i++)
            {
               Tween.to(_list_of_target[i]._position, AllTween.Pos_XY, 1).ease(TweenEquations.easeNone).target((GamePlay.leftGap + _list_of_target[i].col * GamePlay.imageWidth + GamePlay.imageWidth / 2), GamePlay.upperGap + _list_of_target[i].row * GamePlay.imageHeight + GamePlay.imageHeight / 2).start(GamePlay.Instance.screenManager.tweenManager); 
            }
            Tween.to(scale, AllTween.ScaleXY, 1).ease(TweenEquations.easeNone).target(0.6f).start(GamePlay.Instance.screenManager.tweenManager);
            // Hides the rings and the resting ball as soon as firing starts, including when no
            // target was found.
            ring_count = 0;
            _ball.setScale(0f, 0f);
        }

        /// <summary>
        /// Draws one random cell per recursive call until three targets are accepted or no aimable
        /// cell is left. A missed draw still recurses, so each miss adds a call level. New targets
        /// start at the cannon's center.
        /// </summary>
        public void Generate_Nuts()
        {
            if (_generated_ball < 3 && GamePlay.AnyCell(CanAim))
            {
                int row = MainPage.ran.Next(0, GamePlay.rows);
                int col = MainPage.ran.Next(0, GamePlay.cols);
                if (CanAim(row, col))
                {
                    _list_of_target.Add(new Bubble_Shoot() { row = row, col = col, _position = new TweenObject() { Location = Fixed_position, Equation = TweenEquations.easeInBack } });

                    _generated_ball++;
                }
                
                this.Generate_Nuts();
                
            }
           
        }

        /// <summary>
        /// A ball can be aimed at a plain cube or at a cell holding a crystal.
        /// </summary>
        private bool CanAim(int row, int col)
        {
            // Contains matches any matrix value that has "Cry" anywhere in it.
            return GamePlay.Instance.CheckSimpleBlock(row, col) || GamePlay._matrix[row, col].Contains("Cry");
        }
    }

}
