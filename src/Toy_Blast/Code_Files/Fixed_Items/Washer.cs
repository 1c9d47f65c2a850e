/*
 * Runs a washer cell that charges through three states as matches hit it and, when fully charged,
 * shoots up to three bubbles onto random cells. CheckForAdjacentColor steps Matrix_value from
 * Fixed_Washer_One to Two to Three, speeding up the spin of the drawn bubble and adding a shake,
 * and at Three it queues a BubbleWasher entry in _listOfMatrixUpdation. Bubble_Code picks targets
 * through Generate_Bubble and tweens each one from the washer to its cell. Update marks landed
 * cells in GamePlay._Bubble_matrix. After the last bubble lands, it resets the washer, removes the
 * queued entry and calls Rearrange_finish if the queue is empty.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Plugin.InAppBilling.Abstractions;
using TweenEngine;
using Shared;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    class Washer:FixedGrid
    {
        #region variables
        /// <summary>
        /// Count of bubbles picked in the current Bubble_Code run, and Generate_Bubble stops at 3.
        /// </summary>
        private int _generated_ball;
        /// <summary>
        /// Bubbles in flight. An entry leaves only when Update sees it reach its cell, and IsFree
        /// uses the list to avoid picking a cell twice.
        /// </summary>
        private List<Bubble_Shoot> _list_of_target = new List<Bubble_Shoot>();
        /// <summary>
        /// Spin angle in degrees of the small bubble drawn on the washer, and rotate_speed is added
        /// to it every Update.
        /// </summary>
        private float rotation;
        private int rotate_speed;
        #endregion

        #region functions

        #region constructor
        public Washer(int _row, int _col, string _matrix_value) : base()
        {
            this.rotate_speed = 0;
            Object_in_list = object_index_counter;
            object_index_counter++;
            this.Row = _row;
            this.Col = _col;
            this.Matrix_value = _matrix_value;
            this.Fixed_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth +
                GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            this.Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], this.Fixed_position, new Vector2(0.55f, 0.55f), 0, Color.White, "Washer_1");
        }
        #endregion

        #region update Function
        public override void Update(int remove_element)
        {
            rotation += rotate_speed;
            // Keeps the angle below 360, since rotate_speed is only ever 0, 25 or 50.
            rotation %= 360;
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                // Exact equality with the point Bubble_Code tweened to marks a landing, so both
                // cell-centre formulas must stay identical.
                if (_list_of_target[i]._position.Location == new Vector2(GamePlay.leftGap + _list_of_target[i].col * GamePlay.imageWidth +
                    GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[i].row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
                {
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_list_of_target[i]);
                    GamePlay.Instance._Bubble_matrix[_list_of_target[i].row,_list_of_target[i].col] = true;
                    _list_of_target.RemoveAt(i);
                    // Steps back after RemoveAt so the entry shifted into slot i is not skipped.
                    i--;
                }
                // This check sits inside the loop, so the reset runs only in the Update pass that
                // removes the last bubble. Killing the image's tweens and zeroing the rotation
                // stops the state-Three shake.
                if (_list_of_target.Count == 0)
                {
                    GamePlay.Instance.screenManager.tweenManager.killTarget(Image);
                    Matrix_value = "Fixed_Washer_One";
                    Image.setRotation(0);
                    rotation = 0;
                    rotate_speed = 0;
                    // Only the first queued entry for this washer's cell is removed, which is the
                    // one added at state Three.
                    for (int j = 0; j < GamePlay.Instance._listOfMatrixUpdation.Count; j++)
                    {
                        if (this.Row == GamePlay.Instance._listOfMatrixUpdation[j].row && this.Col == GamePlay.Instance._listOfMatrixUpdation[j].col)
                        {
                            GamePlay.Instance._listOfMatrixUpdation.RemoveAt(j);
                            break;
                        }
                    }
                    if (GamePlay.Instance._listOfMatrixUpdation.Count == 0)
                    {
                        GamePlay.Instance.Rearrange_finish();
                    }
                }
            }
        }
        #endregion
        #region draw Function
        public override void Draw(SpriteBatch spriteBatch)
        {
            Image.Draw(spriteBatch, GamePlay.Instance.scale_for_orientation);
            // The spinning bubble badge is drawn 10 px below the image at 0.2 scale, turned by
            // rotation converted to radians.
            spriteBatch.Draw(GamePlay.Instance._assets[13], this.Image.getPosition() + new Vector2(0, 10), GamePlay._sprites["Bubble"]._source, Color.White, GamePlay._sprites["Bubble"].angle + MathHelper.ToRadians(rotation),
                GamePlay._sprites["Bubble"].center, 0.2f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
        }
        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            // Bubbles still in flight are drawn at their tweened location at 0.5 scale on the
            // upper layer.
            for (int i = 0; i < this._list_of_target.Count; i++)
            {
                spriteBatch.Draw(GamePlay.Instance._assets[13], this._list_of_target[i]._position.Location, GamePlay._sprites["Bubble"]._source,
                    Color.White, GamePlay._sprites["Bubble"].angle, GamePlay._sprites["Bubble"].center, 0.5f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
            }
        }
        #endregion
        #region adjacent function
        /// <summary>
        /// Reacts only when the hit cell is this washer's own, and ignores color and matrixValue.
        /// One to Two sets the spin to 25 and bounces the image back down from 8 px up. Two to
        /// Three sets the spin to 50, bounces again, then rocks the image between -5 and +5 degrees
        /// every 0.075 s. Each further hit at Three queues another BubbleWasher entry. Any hit
        /// marks the cell touched and returns true.
        /// </summary>
        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            bool _is_found = false;
            if (Row == _row && Col == _col)
            {
                if (Matrix_value == "Fixed_Washer_One")
                {
                    rotate_speed = 25;
                    Matrix_value = "Fixed_Washer_Two";
                    Image.setPosition(Image.getPosition().X, Image.getPosition().Y - 8);
                    Timeline.createSequence().push(Tween.to(this.Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET, 0.5f).target(this.Image.getPosition().X, this.Image.getPosition().Y + 8).
                        ease(TweenEquations.easeOutBounce)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Washer_Two")
                {
                    rotate_speed = 50;
                    Matrix_value = "Fixed_Washer_Three";
                    Image.setPosition(Image.getPosition().X, Image.getPosition().Y - 8);
                    Timeline.createSequence().push(Tween.to(this.Image, (int)GameTweenTypes.TWEEN_IMAGE_TARGET, 0.5f).target(this.Image.getPosition().X, this.Image.getPosition().Y + 8).
                        ease(TweenEquations.easeOutBounce)).push(Tween.set(this.Image, (int)GameTweenTypes.TWEEN_IMAGE_ROTATE).target(MathHelper.ToRadians(-5))).
                        push(Tween.to(this.Image, (int)GameTweenTypes.TWEEN_IMAGE_ROTATE, 0.075f).target(MathHelper.ToRadians(5)).
                        ease(TweenEquations.easeNone).repeatYoyo(10001, 0)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Washer_Three")
                {
                    GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(_row, _col, Work.BubbleWasher, this.Object_in_list));
                }
                GamePlay.Instance._is_adjacent_touch[Row, Col] = true;
                _is_found = true;
            }
            return _is_found;
        }
        #endregion

        #region Function for select bubble to shoot
        public void Bubble_Code()
        {
            // Resets the count so each run can pick up to three new targets.
            this._generated_ball = 0;
            this.Generate_Bubble();
            // With no cell to aim at, the washer has no work this move and stays charged.
            if (this._list_of_target.Count == 0)
                DropQueuedWork();
            for (int i = 0; i < this._list_of_target.Count; i++)
            {
                // Each bubble starts at Fixed_position, set in Generate_Bubble, and reaches its
                // cell centre after 1 s with easeInBack.
                Tween.to(this._list_of_target[i]._position, (int)GameTweenTypes.TWEEN_OBJECT_POSITION, 1f).
                       ease(TweenEquations.easeInBack).target(GamePlay.leftGap + this._list_of_target[i].col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                       GamePlay.upperGap + this._list_of_target[i].row * GamePlay.imageHeight + GamePlay.imageHeight / 2).start(GamePlay.Instance.screenManager.tweenManager);
            }
        }
        #endregion

        #region update configuration
        public override void UpdateConfiguration()
        {
            Fixed_position = new Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth +
                GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image.setPosition(Fixed_position);//Calculating fixed position of Checkboard box.
        }
        #endregion

        #region Bubble generation
        public void Generate_Bubble()
        {
            // Each call tries one random cell, then recurses while fewer than 3 are picked and
            // GamePlay.AnyCell reports a cell passing IsFree. Because IsFree rejects cells already
            // in _list_of_target, a board with only 2 free cells ends the run after both are
            // picked, holding 2 targets.
            if (_generated_ball < 3 && GamePlay.AnyCell(IsFree))
            {
                int _row = MainPage.ran.Next(0, GamePlay.rows);
                int _col = MainPage.ran.Next(0, GamePlay.cols);
                if (IsFree(_row, _col))
                {
                    _list_of_target.Add(new Bubble_Shoot() { row = _row, col = _col,
                        _position = new TweenAccesors.TweenObject() { Location = this.Fixed_position,
                            Equation = TweenEquations.easeInBack } });
                    _generated_ball++;
                }
                Generate_Bubble();
            }
        }

        /// <summary>
        /// A cell can take a bubble when it holds a piece that moves, is empty, or holds a brick
        /// or web, and has no bubble yet nor one on its way.
        /// </summary>
        private bool IsFree(int _row, int _col)
        {
            string value = GamePlay._matrix[_row, _col];
            return (value[0] == 'M' || value == "Blank" || value == "Fixed_Brick" || value == "Fixed_Ice") &&
                !GamePlay.Instance._Bubble_matrix[_row, _col] && !_list_of_target.Exists(t => t.row == _row && t.col == _col);
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// One bubble in flight: its target cell, and the tweened position that Update compares against
    /// that cell's centre.
    /// </summary>
    class Bubble_Shoot
    {
        public TweenAccesors.TweenObject _position;
        public OnComplete complete;
        public int row;
        public int col;
    }
}
