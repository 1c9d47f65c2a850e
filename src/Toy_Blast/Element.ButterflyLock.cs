/*
 * Handles butterfly cells, whose values contain Fly and end in a single color character. A locked
 * value (one containing L) loses its _Lock part and stays on the board; an unlocked one is cleared
 * to Blank and, if a ButterFly target exists, sent to it as a Collect using the image and scale
 * mapped for that value. CheckAdjacent acts only when the last character equals currentColor,
 * while DeleteBlockFromList ignores color.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Microsoft.Xna.Framework.Content;

namespace Toy_Blast
{
    class ButterflyLock : Element
    {
        public ButterflyLock(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {
            if (_matrixValue.Contains("Fly"))
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                if (_matrixValue.Contains("L"))
                {
                    // Only the last character is compared, so a value such as X_Fly_Lock3 with
                    // currentColor 3 becomes X_Fly3.
                    if ((_matrixValue[_matrixValue.Length - 1]).ToString() == currentColor)
                        GamePlay._matrix[_row, _col] = _matrixValue.Replace("_Lock", "");

                }
                else
                {
                    if ((_matrixValue[_matrixValue.Length - 1]).ToString() == currentColor)
                    {
                        if (ResourcesToCollect("ButterFly", out position))
                        {
                            // The Collect reads the image name and scale from _image_mapping_data
                            // under the current cell value, so this runs before the cell is set to
                            // Blank.
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13,
                            GamePlay.Instance._image_mapping_data[_matrixValue].image_name, GamePlay.Instance._image_mapping_data[_matrixValue].scale, GamePlay.delayCollect));
                        }
                        GamePlay._matrix[_row, _col] = "Blank";
                    }

                }

            }
        }


        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index.Contains("Fly"))
            {
                if (matrix_index.Contains("L"))
                {

                    GamePlay._matrix[_row, _col] = matrix_index.Replace("_Lock", "");

                }
                else
                {
                    if (ResourcesToCollect("ButterFly", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13
                            , GamePlay.Instance._image_mapping_data[matrix_index].image_name, GamePlay.Instance._image_mapping_data[matrix_index].scale
                            , 0));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                // Returns true for every Fly value, locked or not.
                return true;
            }
            return false;
        }
    }
}
