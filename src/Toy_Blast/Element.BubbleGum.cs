/*
 * Turns gum cells through two states: a Move_Gum cell hit once becomes Fixed_Gum, and a Fixed_Gum
 * cell hit again is cleared to Blank, counted toward a matching target and added back to the
 * Move_Gum entry of _max_element_in_board. CheckAdjacent takes the cell value as a parameter,
 * while DeleteBlockFromList reads the shared static matrix_index, and both write the new state
 * straight into GamePlay._matrix. Each step queues a gum particle effect centred on the cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class BubbleGum : Element
    {
        public BubbleGum(string _index)
        {
            index = _index;
        }
        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Move_Gum")
            {
                // The effect is placed at the cell's pixel centre: with, say, leftGap 20,
                // imageWidth 60 and colIndex 2, x is 20 + 120 + 30 = 170, and y is built the same
                // way from upperGap and imageHeight.
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("gum", new Vector2(GamePlay.leftGap + colIndex * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                        GamePlay.upperGap + rowIndex * (GamePlay.imageHeight) + GamePlay.imageHeight / 2)));
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                GamePlay._matrix[rowIndex, colIndex] = "Fixed_Gum";
            }
            else if (matrixValue == "Fixed_Gum")
            {
                // position is the shared static field filled by ResourcesToCollect; it holds the
                // target's list index only when this returns true.
                if (ResourcesToCollect(matrixValue, out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, GamePlay.delayCollect, false, false));


                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("gum", new Vector2(GamePlay.leftGap + colIndex * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                        GamePlay.upperGap + rowIndex * (GamePlay.imageHeight) + GamePlay.imageHeight / 2)));

                    // Guarded by ContainsKey so the increment only touches an entry that already
                    // exists.
                    if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Gum"))
                        GamePlay.Instance._max_element_in_board["Move_Gum"]++;
                }
                else
                {
                    // With no matching target the cell still clears, but through the value-keyed
                    // effect instead of the gum one.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(matrixValue, rowIndex, colIndex, false));
                }
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
            }
        }



        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Gum")
            {
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("gum", new Vector2(GamePlay.leftGap + _col * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                      GamePlay.upperGap + _row * (GamePlay.imageHeight) + GamePlay.imageHeight / 2)));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Gum";
                return true;
            }
            else if (matrix_index == "Fixed_Gum")
            {
                if (ResourcesToCollect(matrix_index, out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                }
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("gum", new Vector2(GamePlay.leftGap + _col * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                   GamePlay.upperGap + _row * (GamePlay.imageHeight) + GamePlay.imageHeight / 2)));

                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Gum"))
                    GamePlay.Instance._max_element_in_board["Move_Gum"]++;

                GamePlay._matrix[_row, _col] = "Blank";
                return true;
            }
            return false;
        }
    }
}
