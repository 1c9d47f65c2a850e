/*
 * Frees a fixed horizontal rocket on deletion: it registers a "Cage" collectible when allowed,
 * calls ice.PlaySound and starts the cage-explode animation. It then rewrites the cell, so
 * "Fixed_Horizontal_Blast" becomes "Move_Horizontal_Blast". CheckAdjacent does nothing, and any
 * other value returns false.
 */
using System;

namespace Toy_Blast
{
    class HorizontalRocket : Element
    {
        public HorizontalRocket(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {     
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Fixed_Horizontal_Blast")
            {
                if (ResourcesToCollect("Cage", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));

                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                GamePlay._matrix[_row, _col] = matrix_index.Replace("Fixed", "Move");

                return true;
            }

            return false;
        }


    }
}
