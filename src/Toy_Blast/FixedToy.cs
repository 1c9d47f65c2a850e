/*
 * Handles toy cells on deletion only, and claims any value containing "Toy" by returning true. A
 * value starting with 'F' also registers a "Cage" collectible when allowed and starts the
 * "iron_cage_explode_animation_" animation. It then calls ice.PlaySound and is rewritten on the
 * board with "Fixed" replaced by "Move".
 */
using System;
using System.Linq;

namespace Toy_Blast
{
    class FixedToy : Element
    {
        public FixedToy(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            // string.Contains is an ordinal, case-sensitive match, so only the exact substring
            // "Toy" qualifies.
            if (matrix_index.Contains("Toy"))
            {
                if (matrix_index[0] == 'F')
                {
                    if (ResourcesToCollect("Cage", out position))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));

                    GamePlay.Instance.ice.PlaySound();
                    GamePlay._matrix[_row, _col] = matrix_index.Replace("Fixed", "Move");


                }       
                return true;
            }

            return false;
        }


    }
}
