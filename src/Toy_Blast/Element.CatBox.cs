/*
 * Gives a cat box two hits: Move_Cat_Close opens to Move_Cat_Open, and Move_Cat_Open clears to
 * Blank after collecting toward a Move_Cat target. Only DeleteBlockFromList changes it;
 * CheckAdjacent is empty, so neighbouring clears leave it alone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class CatBox : Element
    {
        public CatBox(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {

        }

        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Cat_Close")
            {
                Shared.AudioManager.PlaySound("butterfly_glass");
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

                GamePlay._matrix[_row, _col] = "Move_Cat_Open";

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 112, 111, 110, 112, 111, 110, 111, 110, 112 }));
                return true;
            }
            else
                if (matrix_index == "Move_Cat_Open")
            {
                Shared.AudioManager.PlaySound("butterfly_glass");
                // A local is used here instead of the shared static position, and the lookup is
                // GamePlay.Instance.ResourcesToCollect rather than the Element method.
                int target_position = -1;

                if (GamePlay.Instance.ResourcesToCollect("Move_Cat", out target_position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, target_position, 0, false, false));

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 112, 111, 110, 112, 111, 110, 111, 110, 112 }));
                GamePlay._matrix[_row, _col] = "Blank";

                return true;
            }
            // Any other value returns false untouched.
            return false;
        }
    }
}
