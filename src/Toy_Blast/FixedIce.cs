/*
 * Breaks ice cells on the shared GamePlay board, either when a neighbouring blast touches them
 * (CheckAdjacent) or when the cell itself is destroyed (DeleteBlockFromList). Both paths clear a
 * "Fixed_Ice" cell the same way. They mark it touched, register a collectible when
 * ResourcesToCollect allows, add a particle effect and write "Blank" into GamePlay._matrix. They
 * then drop the cell's entry from _listOfIce and raise isIceDeleted. A "Fixed_Cage_Ice" cell only
 * loses its cage on deletion and becomes plain ice, so it needs a second hit to clear.
 */
using Microsoft.Xna.Framework;

namespace Toy_Blast
{
    class FixedIce : Element
    {
        public FixedIce(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Fixed_Ice")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;

                if (ResourcesToCollect(matrixValue, out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, 0, true));
                GamePlay.Instance.web.PlaySound();
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrixValue, rowIndex, colIndex));
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
                // Entries hold the row in X and the column in Y, so ice at row 3, column 5 removes
                // the entry with X = 3 and Y = 5. Only the first match is removed, and break ends
                // the scan since RemoveAt shifts the later entries.
                for (int i = 0; i < GamePlay.Instance._listOfIce.Count; i++)
                {
                    if ((rowIndex == GamePlay.Instance._listOfIce[i].X) && (colIndex == GamePlay.Instance._listOfIce[i].Y))
                    {
                        GamePlay.Instance._listOfIce.RemoveAt(i);
                        break;
                    }
                }
                GamePlay.Instance.isIceDeleted = true;
            }
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            // The cage is demoted to "Fixed_Ice" rather than cleared, with the collectible keyed
            // on "Cage", so the ice underneath stays on the board and in _listOfIce.
            if (matrix_index == "Fixed_Cage_Ice")
            {
                GamePlay._matrix[_row, _col] = "Fixed_Ice";

                if (ResourcesToCollect("Cage", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));
                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                return true;
            }
            else if (matrix_index == "Fixed_Ice")
            {
                GamePlay.Instance.web.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                if (ResourcesToCollect(matrix_index, out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, true));
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));
                GamePlay._matrix[_row, _col] = "Blank";
                for (int i = 0; i < GamePlay.Instance._listOfIce.Count; i++)
                {
                    if ((_row == GamePlay.Instance._listOfIce[i].X) && (_col == GamePlay.Instance._listOfIce[i].Y))
                    {
                        GamePlay.Instance._listOfIce.RemoveAt(i);
                        break;
                    }
                }
                GamePlay.Instance.isIceDeleted = true;
                return true;
            }

            return false;
        }
    }
}
