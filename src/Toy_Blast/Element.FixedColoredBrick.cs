/*
 * Clears colored bricks, whose values contain Fixed_Brick_Block and end in a numeric color
 * character. A clear sends the brick's mapped image to a Colored_Brick target, queues eight
 * particles from a five-index block chosen by color and sets the cell to Blank. CheckAdjacent
 * plays the brick sound on every touch but clears only when the color matches currentColor;
 * DeleteBlockFromList clears regardless and reads the color from the value.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class FixedColoredBrick : Element
    {
        public FixedColoredBrick(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {
            if (_matrixValue.Contains("Fixed_Brick_Block"))
            {
                GamePlay.Instance.colored_brick.PlaySound();

                if (_matrixValue[_matrixValue.Length - 1].ToString() == currentColor)
                {
                    if (ResourcesToCollect("Colored_Brick", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13
                            , GamePlay.Instance._image_mapping_data[_matrixValue].image_name, GamePlay.Instance._image_mapping_data[_matrixValue].scale, GamePlay.delayCollect));

                    }

                    // Each color owns five consecutive particle indices: currentColor 2 gives 60 +
                    // 1 * 5 = 65, and the list below draws from 65 through 69. Convert.ToInt32
                    // throws on a non-numeric color.
                    int first_particle = 60 + (System.Convert.ToInt32(currentColor) - 1) * 5;

                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(3, _row, _col, new int[] { first_particle, first_particle + 4, first_particle + 2, first_particle + 3, first_particle + 4, first_particle + 1, first_particle + 4, first_particle + 4 }));
                    GamePlay._matrix[_row, _col] = "Blank";
                }

            }

        }

        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index.Contains("Fixed_Brick_Block"))
            {
                GamePlay.Instance.colored_brick.PlaySound();

                if (ResourcesToCollect("Colored_Brick", out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13
                        , GamePlay.Instance._image_mapping_data[matrix_index].image_name, GamePlay.Instance._image_mapping_data[matrix_index].scale, 0));

                }
                // Same block as CheckAdjacent, but keyed on the value's own last character, so it
                // works whatever currentColor holds.
                int first_particle = 60 + (System.Convert.ToInt32(matrix_index[matrix_index.Length - 1].ToString()) - 1) * 5;
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(3, _row, _col, new int[] { first_particle, first_particle + 4, first_particle + 2, first_particle + 3, first_particle + 4, first_particle + 1, first_particle + 4, first_particle + 4 }));
                GamePlay._matrix[_row, _col] = "Blank";
                return true;
            }
            return false;
        }
    }
}
