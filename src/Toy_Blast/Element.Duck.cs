/*
 * Clears ducks whose value is Move_Duck_Yes: both entry points queue two particle effects at the
 * cell, collect toward a Move_Duck target when one exists and set the cell to Blank. A
 * Move_Duck_No cell is never cleared: CheckAdjacent ignores it and DeleteBlockFromList returns
 * true without changing anything, so it reports the cell as handled while leaving it on the board.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Duck : Element
    {
        public Duck(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Move_Duck_Yes")
            {
                // The first effect is built from the cell indices, the second from the cell's
                // pixel centre, leftGap + col * imageWidth + imageWidth / 2 across and the same
                // with upperGap and imageHeight down.
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, rowIndex, colIndex, new int[] { 159, 160, 160, 159, 159, 159, 161 }));
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("duck", new Vector2(GamePlay.leftGap + colIndex * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                        GamePlay.upperGap + rowIndex * (GamePlay.imageHeight) + GamePlay.imageHeight / 2)));
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                if (ResourcesToCollect("Move_Duck", out position))
                {
                    // Passes GamePlay.delayCollect where DeleteBlockFromList passes 0.
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, GamePlay.delayCollect, false, false));
                }
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
            }
        }


        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Duck_Yes")
            {
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 159, 160, 160, 159, 159, 159, 161 }));

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("duck", new Vector2(GamePlay.leftGap + _col * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                    GamePlay.upperGap + _row * (GamePlay.imageHeight) + GamePlay.imageHeight / 2)));
                if (ResourcesToCollect("Move_Duck", out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                }

                GamePlay._matrix[_row, _col] = "Blank";
                return true;

            }
            else
            if (matrix_index == "Move_Duck_No")
            {
                return true;
            }
            // Any other value returns false.
            return false;

        }
    }
}
