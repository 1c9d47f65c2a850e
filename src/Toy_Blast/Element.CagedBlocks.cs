/*
 * Breaks the cage around a colored block: a cell whose value contains Cage1 plays the ice sound,
 * optionally collects toward a Cage target, starts the iron cage explode animation and becomes a
 * Move_Block cell of the same color. CheckAdjacent does this only when the value's last character
 * equals currentColor; DeleteBlockFromList does it for any Cage1 value.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    class CagedBlocks : Element
    {
        public CagedBlocks(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {

            if (_matrixValue.Contains("Cage1"))
            {

                // The cell is marked in _is_adjacent_touch even when the color does not match and
                // the cage stays.
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                if (_matrixValue[_matrixValue.Length - 1].ToString() == currentColor)
                {
                    GamePlay.Instance.ice.PlaySound();
                    if (ResourcesToCollect("Cage", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, GamePlay.delayCollect, false, false));
                    }

                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));
                    // The color is the value's last character, so a value ending in 4 becomes
                    // Move_Block4.
                    GamePlay._matrix[_row, _col] = "Move_Block" + _matrixValue[_matrixValue.Length - 1].ToString();
                }

            }
        }


        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index.Contains("Cage1"))
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                if (ResourcesToCollect("Cage", out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                }

                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));
                GamePlay._matrix[_row, _col] = "Move_Block" + matrix_index[matrix_index.Length - 1].ToString();
                return true;
            }
            return false;
        }
    }
}
