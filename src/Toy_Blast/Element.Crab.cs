/*
 * Frees a caged crab: DeleteBlockFromList turns Fixed_Crab into Move_Crab, collecting toward a
 * Cage target and playing the ice sound and the iron cage explode animation. CheckAdjacent is
 * empty, and any other value returns false untouched, so Move_Crab is not cleared here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    class Crab : Element
    {
        public Crab(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {

        }

        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Fixed_Crab")
            {
                if (ResourcesToCollect("Cage", out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                }

                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));
                GamePlay._matrix[_row, _col] = matrix_index.Replace("Fixed", "Move");
                return true;
            }
            return false;
        }
    }
}
