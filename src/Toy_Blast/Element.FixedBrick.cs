/*
 * Peels a layered brick one layer per hit: Fixed_Brick_Layer_Four becomes Three, Three becomes
 * Two, Two becomes One, One becomes plain Fixed_Brick, and Fixed_Brick clears to Blank, so a
 * four-layer brick takes five hits. CheckAdjacent and DeleteBlockFromList apply the same
 * transitions with the same sounds and particle index lists, and neither checks color. Only the
 * final step collects, toward a target whose Index is the literal value Fixed_Brick.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;


namespace Toy_Blast
{
    class FixedBrick : Element
    {
        public FixedBrick(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {
            // Each branch moves exactly one layer, and the if-else chain stops after the first
            // match, so one call never peels two layers.
            if (_matrixValue == "Fixed_Brick_Layer_Four")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Three";
                // Each layer has its own list of particle indices, reused unchanged by
                // DeleteBlockFromList for the same transition.
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 99, 98, 97, 99, 96, 95, 98, 97 }));
            }
            else
            if (_matrixValue == "Fixed_Brick_Layer_Three")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Two";
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 104, 103, 102, 104, 101, 100, 103, 102 }));
            }
            else
            if (_matrixValue == "Fixed_Brick_Layer_Two")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_One";
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 109, 108, 107, 109, 106, 105, 108, 107 }));
            }
            else
            if (_matrixValue == "Fixed_Brick_Layer_One")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                // Plain Fixed_Brick is the last state before Blank; the next hit clears it.
                GamePlay._matrix[_row, _col] = "Fixed_Brick";
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 94, 93, 92, 94, 91, 90, 93, 92 }));
            }

            else
            if (_matrixValue == "Fixed_Brick")
            {
                GamePlay.Instance.brick.PlaySound();
                // The target name is the cell value itself, so the lookup is for Fixed_Brick.
                if (ResourcesToCollect(_matrixValue, out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, GamePlay.delayCollect, false, false));
                }
                GamePlay._matrix[_row, _col] = "Blank";

                // The effect is built from the value and cell indices rather than a particle index
                // list.
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_matrixValue, _row, _col, false));
            }
        }

        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            // The branches run from the plain brick upward here, the reverse of CheckAdjacent's
            // order; since each compares for equality, at most one applies either way.
            if (matrix_index == "Fixed_Brick")
            {
                if (ResourcesToCollect(matrix_index, out position))
                {
                    // Passes 0 where CheckAdjacent passes GamePlay.delayCollect.
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                }
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(matrix_index, _row, _col, false));
                GamePlay._matrix[_row, _col] = "Blank";

                return true;
            }

            else
            if (matrix_index == "Fixed_Brick_Layer_One")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 94, 93, 92, 94, 91, 90, 93, 92 }));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick";
                return true;
            }
            else if (matrix_index == "Fixed_Brick_Layer_Two")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 109, 108, 107, 109, 106, 105, 108, 107 }));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_One";
                return true;
            }
            else if (matrix_index == "Fixed_Brick_Layer_Three")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 104, 103, 102, 104, 101, 100, 103, 102 }));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Two";
                return true;
            }
            else if (matrix_index == "Fixed_Brick_Layer_Four")
            {
                GamePlay.Instance.brick.PlaySound();
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 99, 98, 97, 99, 96, 95, 98, 97 }));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Fixed_Brick_Layer_Three";
                return true;
            }

            // Only exact brick values are handled; a Fixed_Brick_Block value, for instance, equals
            // none of them and returns false.
            return false;
        }
    }
}
