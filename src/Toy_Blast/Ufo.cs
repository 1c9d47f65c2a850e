/*
 * Takes UFO cells through two stages. The first hit, from a neighbouring blast or a direct
 * deletion, marks the cell touched and sets its flag in _ufo_matrix. It also rewrites the cell to
 * "Move_Ufo_Two" and adds a "collect" effect at the cell's pixel centre. The second hit blanks the
 * cell and counts it under the "Move_Ufo_One" key of _max_element_in_board.
 */
using Microsoft.Xna.Framework;

namespace Toy_Blast
{
    class Ufo : Element
    {
        public Ufo(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Move_Ufo_One")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                GamePlay.Instance._ufo_matrix[rowIndex, colIndex] = true;
                GamePlay._matrix[rowIndex, colIndex] = "Move_Ufo_Two";

                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + colIndex * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                 GamePlay.upperGap + rowIndex * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
            }
            else if (matrixValue == "Move_Ufo_Two")
            {
                // On a blast, the counter is raised only when a collectible is registered, and the
                // particle effect is added only when none is. Direct deletion always adds the
                // effect and raises the counter whenever the key exists.
                if (ResourcesToCollect(matrixValue, out position))
                {
                    // The collectible gets GamePlay.delayCollect as its delay here, against 0 on
                    // the deletion path.
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, GamePlay.delayCollect));
                    if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Ufo_One"))
                        GamePlay.Instance._max_element_in_board["Move_Ufo_One"] += 1;
                }
                else
                {
                    GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrixValue, rowIndex, colIndex));
                }

                GamePlay._matrix[rowIndex, colIndex] = "Blank";
            }
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Ufo_One")
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay.Instance._ufo_matrix[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Move_Ufo_Two";
                // The centre x is leftGap + _col * imageWidth + imageWidth / 2, so column 1 with
                // leftGap 40 and width 60 gives 130. The y value is built the same way from
                // upperGap, _row and imageHeight.
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                return true;
            }
            else if (matrix_index == "Move_Ufo_Two")
            {
                if (ResourcesToCollect(matrix_index, out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0));
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));
                GamePlay._matrix[_row, _col] = "Blank";
                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Ufo_One"))
                    GamePlay.Instance._max_element_in_board["Move_Ufo_One"] += 1;
                return true;
            }

            return false;
        }


    }
}
