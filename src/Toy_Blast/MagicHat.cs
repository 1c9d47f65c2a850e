/*
 * Handles hat cells, meaning any value containing "Move_Hat". A neighbouring blast always calls
 * colored_brick.PlaySound and marks the cell touched, but removes the hat only when the value's
 * last character equals currentColor. A direct deletion removes it regardless of colour. Removal
 * adds a particle effect, registers a "Hat" collectible when allowed and calls AssignRandomValue
 * on the cell.
 */
using System;
using System.Linq;

namespace Toy_Blast
{
    class MagicHat : Element
    {
        public MagicHat(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue.Contains("Move_Hat"))
            {
                GamePlay.Instance.colored_brick.PlaySound();
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;

                // The colour is read as the final character of the cell value, so a value ending
                // in "2" reacts only while currentColor is "2"; a mismatch leaves the hat in
                // place.
                if (matrixValue[matrixValue.Length - 1].ToString() == currentColor)
                {
                    GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrixValue, rowIndex, colIndex));
                    if (ResourcesToCollect("Hat", out position))
                        GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, GamePlay.delayCollect, true));

                    GamePlay.Instance.AssignRandomValue(rowIndex, colIndex);
                }
            }
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index.Contains("Move_Hat"))
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));

                if (ResourcesToCollect("Hat", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, true));

                GamePlay.Instance.AssignRandomValue(_row, _col);


                return true;
            }

            return false;
        }


    }
}
