/*
 * Moves one line-clearing projectile straight along a row or column from a start to an end point,
 * optionally leaving a fading smoke trail and drawing a rocket sprite. Shooting is the per-frame
 * entry: it calls NewMovement to step the position and age the smoke, then, while still moving,
 * deletes matched blocks it touches in its row or column. After arrival it waits for the smoke to
 * fade before setting remove_line_now, which callers can read. CheckForCollect handles goal
 * collection, bubbles and blanking at the projectile's own cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class VerticalBullet : StaticThing
    {
        /// <summary>
        /// 0 and 1 move along Y, 2 and 3 along X; the value also sets the sprite rotation.
        /// </summary>
        public int direction;
        Vector2 fixedX;
        int bulletNumber;
        float rotation, extra_x, extra_y, scale;
        public bool remove_line_now;

        bool _show_rocket;

        List<Vector3> _smoke_positions = new List<Vector3>();
        float _smoke_scale;
        bool isCreateFog;
        int fogRange;
        int texture_index;

        /// <summary>
        /// current is the moving position, final the end point, and diff the per-step velocity
        /// recomputed by NewMovement.
        /// </summary>
        public Vector2 current, final, diff;
        public int rowIndex, colIndex;
        protected float speed;
        /// <summary>
        /// Set once current reaches final; movement and new smoke then stop, but existing smoke
        /// keeps fading.
        /// </summary>
        public bool canDelete;

        public VerticalBullet(Vector2 inCurrent, Vector2 inFinal, int row, int col, float speed, int direction, int bullet_number, bool is_show_rocket,
            bool _create_fog, int rocket_index, bool _can_blank, bool _checkforcollect)
        {
            current = inCurrent;
            fixedX = inCurrent;
            final = inFinal;
            rowIndex = row;
            colIndex = col;
            this.speed = speed;
            this.direction = direction;
            bulletNumber = bullet_number;
            scale = 0.45f;
            remove_line_now = false;
            _show_rocket = is_show_rocket;
            isCreateFog = _create_fog;
            can_blank = _can_blank;
            isCheckForCollect = _checkforcollect;
            // Direction 3 is the only one that shifts the drawn sprite, by half a tile width along
            // X, and it turns the sprite 180 degrees.
            if (direction == 0)
            {
                rotation = MathHelper.ToRadians(90);
                extra_x = 0;
                extra_y = 0;
            }
            else if (direction == 1)
            {
                rotation = MathHelper.ToRadians(-90);
                extra_x = 0;
                extra_y = 0;
            }
            else if (direction == 2)
            {
                rotation = MathHelper.ToRadians(0);
                extra_x = 0;
                extra_y = 0;
            }
            else if (direction == 3)
            {
                rotation = MathHelper.ToRadians(180);
                extra_x = GamePlay.imageWidth / 2;
                extra_y = 0;
            }

            // A visible rocket leaves a smaller, tighter trail (scale 0.75, spread of 10 either
            // side) than a hidden one (scale 2, spread of 25).
            if (is_show_rocket)
            {
                _smoke_scale = 0.75f;
                fogRange = 10;
            }
            else
            {
                _smoke_scale = 2f;
                fogRange = 25;
            }

            texture_index = rocket_index;

            // Texture slot 15 is drawn at 0.75 instead of 0.45.
            if (rocket_index == 15)
            {
                scale = 0.75f;
            }
        }

        public void NewMovement()
        {

            if (!canDelete)
            {
                // Velocity is the unit vector toward final times speed; since the bullet travels
                // along one axis, only diff.X or diff.Y is applied below.
                diff = final - current;

                //now find the direction vector
                diff.Normalize();

                //apply speed
                diff = diff * speed;

                // Since we are simulating each step over time,
                // adding the velocity to our current position will have the sprite
                // walking towards the destination.
                if (direction == 3 || direction == 2)
                {
                    // Steps while the remaining distance exceeds one step, otherwise snaps to
                    // final and marks the bullet finished: moving right with 50 left and speed 20,
                    // it steps to 30 left, then 10 left, then snaps.
                    if (Math.Abs(final.X - current.X) > diff.X)
                    {
                        current.X += diff.X;
                    }
                    else
                    {
                        current.X = final.X;
                        canDelete = true;
                    }

                    if (isCreateFog)
                    {
                        // fogging part
                        for (int len = 0; len < 10; ++len)
                        {
                            // Ten puffs per step, each starting with alpha 1 stored in Z, offset
                            // from -5 to 24 along X and randomly across the path within fogRange.
                            Vector3 new_pos = new Vector3(current.X, current.Y, 1f);
                            new_pos.X += MainPage.ran.Next(30) - 5;
                            new_pos.Y += MainPage.ran.Next(-fogRange, fogRange);
                            _smoke_positions.Add(new_pos);
                        }
                    }
                }
                else if (direction == 0 || direction == 1)
                {
                    if (Math.Abs(final.Y - current.Y) > diff.Y)
                    {
                        current.Y += diff.Y;
                    }
                    else
                    {
                        current.Y = final.Y;
                        canDelete = true;
                    }

                    if (isCreateFog)
                    {
                        // fogging part
                        for (int len = 0; len < 10; ++len)
                        {
                            // Same as the horizontal trail with the axes swapped.
                            Vector3 new_pos = new Vector3(current.X, current.Y, 1f);
                            new_pos.X += MainPage.ran.Next(-fogRange, fogRange);
                            new_pos.Y += MainPage.ran.Next(30) - 5;
                            _smoke_positions.Add(new_pos);
                        }
                    }
                }
            }

            // fogging part
            for (int len = 0; len < _smoke_positions.Count; ++len)
            {
                // Each call lowers a puff's alpha by 0.05 and removes it once the next step would
                // not stay above 0, so a puff lasts about 20 calls; after RemoveAt, len-- keeps
                // the loop on the puff that moved into this index.
                if (_smoke_positions[len].Z - 0.05f > 0)
                {
                    Vector3 smoke = _smoke_positions[len];
                    smoke.Z -= 0.05f;
                    _smoke_positions[len] = smoke;
                }
                else
                {
                    _smoke_positions.RemoveAt(len);
                    len--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int len = 0; len < _smoke_positions.Count; ++len)
            {
                // Z is the alpha multiplier, so puffs fade as they age; the origin is the centre
                // of texture slot 6.
                spriteBatch.Draw(GamePlay.Instance._assets[6], new Vector2(_smoke_positions[len].X, _smoke_positions[len].Y), null, Color.White * _smoke_positions[len].Z, 0,
                    new Vector2(GamePlay.Instance._assets[6].Width / 2, GamePlay.Instance._assets[6].Height / 2), _smoke_scale, SpriteEffects.None,
                    0);
            }

            // Without a visible rocket only the smoke is drawn.
            if (_show_rocket)
            {
                spriteBatch.Draw(GamePlay.Instance._assets[texture_index], current + new Vector2(extra_x, extra_y), null, Color.White, rotation,
                new Vector2(GamePlay.Instance._assets[texture_index].Width / 2, GamePlay.Instance._assets[texture_index].Height / 2), scale, SpriteEffects.None,
                0);
            }
        }

        public void Shooting(GameTime gametime)
        {

            NewMovement();

            // After arrival no blocks are hit; remove_line_now turns true only once the smoke list
            // is empty, which lets the trail finish fading first.
            if (canDelete)
            {
                if (!remove_line_now)
                {
                    if (_smoke_positions.Count == 0)
                    {
                        remove_line_now = true;
                    }
                    return;

                }
            }
            else
            {
                // Hit test: a 15 by 15 box at current against a 15 by 15 box whose corner is the
                // centre of the block's cell, computed from leftGap, upperGap and the tile size.
                for (int len = 0; len < GamePlay.Instance._listOfMatchedBlock.Count; ++len)
                {
                    Microsoft.Xna.Framework.Rectangle blockRect = new Microsoft.Xna.Framework.Rectangle(GamePlay.leftGap + GamePlay.Instance._listOfMatchedBlock[len].Col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                    GamePlay.upperGap + GamePlay.Instance._listOfMatchedBlock[len].Row * GamePlay.imageHeight + GamePlay.imageHeight / 2,
                    15, 15);
                    if (new Microsoft.Xna.Framework.Rectangle((int)current.X, (int)current.Y, 15, 15).Intersects(blockRect))
                    {
                        // Only blocks in the bullet's row or column are deleted; touching any
                        // other block has no effect.
                        if (this.rowIndex == GamePlay.Instance._listOfMatchedBlock[len].Row)
                        {
                            if (_show_rocket)
                            {
                                // The true flag is passed only for the block at the bullet's own
                                // cell when the rocket is visible, and CheckForCollect runs first
                                // for that cell; every other hit passes false.
                                if (this.colIndex == GamePlay.Instance._listOfMatchedBlock[len].Col)
                                {
                                    CheckForCollect();
                                    GamePlay.Instance._listOfMatchedBlock[len].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[len].Row, GamePlay.Instance._listOfMatchedBlock[len].Col, true);
                                    // Removing from the shared list and stepping len back keeps
                                    // the next block from being skipped.
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(len);
                                    --len;
                                }
                                else
                                {
                                    GamePlay.Instance._listOfMatchedBlock[len].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[len].Row, GamePlay.Instance._listOfMatchedBlock[len].Col, false);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(len);
                                    --len;
                                }
                            }
                            else
                            {
                                GamePlay.Instance._listOfMatchedBlock[len].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[len].Row, GamePlay.Instance._listOfMatchedBlock[len].Col, false);
                                GamePlay.Instance._listOfMatchedBlock.RemoveAt(len);
                                --len;
                            }
                        }
                        else if (this.colIndex == GamePlay.Instance._listOfMatchedBlock[len].Col)
                        {
                            if (_show_rocket)
                            {
                                if (this.rowIndex == GamePlay.Instance._listOfMatchedBlock[len].Row)
                                {
                                    CheckForCollect();
                                    GamePlay.Instance._listOfMatchedBlock[len].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[len].Row, GamePlay.Instance._listOfMatchedBlock[len].Col, true);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(len);
                                    --len;
                                }
                                else
                                {
                                    GamePlay.Instance._listOfMatchedBlock[len].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[len].Row, GamePlay.Instance._listOfMatchedBlock[len].Col, false);
                                    GamePlay.Instance._listOfMatchedBlock.RemoveAt(len);
                                    --len;
                                }
                            }
                            else
                            {
                                GamePlay.Instance._listOfMatchedBlock[len].DeleteBlockFromList(GamePlay.Instance._listOfMatchedBlock[len].Row, GamePlay.Instance._listOfMatchedBlock[len].Col, false);
                                GamePlay.Instance._listOfMatchedBlock.RemoveAt(len);
                                --len;
                            }
                        }
                    }
                }
            }
        }

        bool can_blank;
        bool isCheckForCollect;

        /// <summary>
        /// Uses rowIndex and colIndex, which match the hit block when called from Shooting.
        /// </summary>
        private void CheckForCollect()
        {
            int _resource_index = -1;
            // Collection happens only when enabled at construction and GamePlay reports H_V_Blast
            // as a goal, which also fills _resource_index.
            if (isCheckForCollect && GamePlay.Instance.ResourcesToCollect("H_V_Blast", out _resource_index))
            {
                GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, _resource_index, 0, false, false));
            }
            // A bubble counts only on a cell whose matrix string contains Move_Block; clearing the
            // flag afterwards makes later calls skip this cell's bubble.
            if (GamePlay.Instance._Bubble_matrix[rowIndex, colIndex] && GamePlay._matrix[rowIndex, colIndex].Contains("Move_Block"))
            {

                if (GamePlay.Instance.ResourcesToCollect("Bubble", out _resource_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, _resource_index, 0, false, false));
                }

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", rowIndex, colIndex, false));
                GamePlay.Instance._Bubble_matrix[rowIndex, colIndex] = false;
            }

            // Marks the cell Blank in the shared board matrix when the constructor asked for it;
            // this runs last, after the bubble check has read the old string.
            if (can_blank)
            {
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
            }
        }
    }
}
