/*
 * A line-clearing rocket fired from one cell. The constructor adds a score popup and creates
 * bullets that fly outward along the row ("H") or the column (any other value). Each Shooting call
 * advances every bullet and removes those that report remove_line_now. Once all remaining bullets
 * report canDelete, it sets GamePlay.canSetMoveindexMatrix one time. When no bullets are left, the
 * rocket removes itself from GamePlay.Instance.line_Bullets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using System.Collections.Generic;
using Toy_Blast;

namespace Pet_Blast_Rescue.Script.Code_Files
{
    class Rocket : StaticThing
    {
        /// <summary>
        /// Holds up to two bullets, one for each direction.
        /// </summary>
        private List<VerticalBullet> _list_rockets = new List<VerticalBullet>();
        /// <summary>
        /// Every flag after col is passed unchanged to each bullet.
        /// </summary>
        public Rocket(string direction, int row, int col, int bullet_number, bool isShowRocket, bool isCreateFog, int _rocket_index, bool _canBlank, bool _ischeck_for_collect)
        {
            isSetMoveIndexMatrix = false;
            if (_ischeck_for_collect)
            {
                AudioManager.PlaySound("Missle");
            }
            // In rocket-tool mode the speed drops from 15 to 7 and only one direction is fired.
            float _speed = 15.0f;
            if (GamePlay.is_rocket_tool)
            {
                _speed = 7.0f;
            }
            if (direction == "H")
            {
                // The score is 25 per cell in the line; a board with 9 columns shows 225.
                GamePlay.Instance.listOfMovingScore.Add(new ShowPoints(new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), (25 * GamePlay.cols), ""));
                if (!GamePlay.is_rocket_tool)
                {
                    // Starts at the cell's left edge, at the vertical centre, and flies to 200
                    // pixels past the left side of the screen.
                    _list_rockets.Add(new VerticalBullet(new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), new Vector2(-200, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), row, col, _speed, 3, bullet_number, isShowRocket, isCreateFog, _rocket_index, _canBlank, _ischeck_for_collect));
                }
                // This rightward bullet is always created, so rocket-tool mode sweeps only to the
                // right.
                _list_rockets.Add(new VerticalBullet(new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), new Vector2(GamePlay.Instance.Device_Width + 200, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), row, col, _speed, 2, bullet_number, isShowRocket, isCreateFog, _rocket_index, _canBlank, _ischeck_for_collect));
            }
            else
            {
                GamePlay.Instance.listOfMovingScore.Add(new ShowPoints(new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), (25 * GamePlay.rows), ""));
                // Starts at the cell's top edge, at the horizontal centre, and flies to 200 pixels
                // above the screen. It is always created, so rocket-tool mode sweeps only upward.
                _list_rockets.Add(new VerticalBullet(new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight), new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, -200), row, col, _speed, 1, bullet_number, isShowRocket, isCreateFog, _rocket_index, _canBlank, _ischeck_for_collect));
                if (!GamePlay.is_rocket_tool)
                {
                    // The downward bullet aims 200 pixels below the device height, so it leaves
                    // the visible screen before it ends.
                    _list_rockets.Add(new VerticalBullet(new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight), new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.Instance.Device_Height + 200), row, col, _speed, 0, bullet_number, isShowRocket, isCreateFog, _rocket_index, _canBlank, _ischeck_for_collect));
                }
            }
        }
        /// <summary>
        /// Called once per frame by whatever holds line_Bullets. This method can remove the rocket
        /// from that list.
        /// </summary>
        internal void Shooting(GameTime gameTime)
        {
            int counter = 0;
            for (int i = 0; i < _list_rockets.Count; i++)
            {
                _list_rockets[i].Shooting(gameTime);
                if (_list_rockets[i].canDelete)
                {
                    counter++;
                }
                // i-- keeps the loop from skipping the bullet that slides into the removed slot.
                if (_list_rockets[i].remove_line_now)
                {
                    _list_rockets.RemoveAt(i);
                    i--;
                }
            }
            // isSetMoveIndexMatrix makes sure the global flag is set only once for each rocket.
            if (counter == _list_rockets.Count && !isSetMoveIndexMatrix)
            {
                isSetMoveIndexMatrix = true;
                GamePlay.canSetMoveindexMatrix = true;
            }
            // When the list becomes empty, counter and Count are both 0, so the flag above has
            // already been set before the rocket removes itself.
            if (_list_rockets.Count == 0)
            {
                GamePlay.Instance.line_Bullets.Remove(this);
            }
        }
        /// <summary>
        /// Set false in the constructor and true once movement has been released.
        /// </summary>
        bool isSetMoveIndexMatrix;
        internal void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < _list_rockets.Count; i++)
            {
                _list_rockets[i].Draw(spriteBatch);
            }
        }
    }
}
