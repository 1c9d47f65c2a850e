/*
 * Handles jar cells, whose values end in a color character. A Move_ jar is cleared to Blank and
 * sent to a Jar target with its mapped image and scale; a caged jar (any other Jar value) first
 * breaks its cage, collects toward Cage and turns its Fixed part into Move, so a later deletion
 * clears it. CheckAdjacent only clears Move_Jar values of currentColor and never breaks cages.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    class ColoredJar : Element
    {
        public ColoredJar(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {
            if (_matrixValue.Contains("Move_Jar"))
            {

                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                // A mismatched color still marks the cell in _is_adjacent_touch but leaves it in
                // place.
                if (_matrixValue[_matrixValue.Length - 1].ToString() == currentColor)
                {
                    if (ResourcesToCollect("Jar", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13,
                        GamePlay.Instance._image_mapping_data[_matrixValue].image_name, GamePlay.Instance._image_mapping_data[_matrixValue].scale, GamePlay.delayCollect));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                }

            }
        }


        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index.Contains("Jar"))
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                // Only the first character is checked, so any Jar value starting with M counts as
                // an uncaged jar.
                if (matrix_index[0].ToString() == "M")
                {
                    if (ResourcesToCollect("Jar", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13
                            , GamePlay.Instance._image_mapping_data[matrix_index].image_name, GamePlay.Instance._image_mapping_data[matrix_index].scale
                            , 0));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else
                {
                    if (ResourcesToCollect("Cage", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                    }
                    GamePlay.Instance.ice.PlaySound();
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));
                    // Replace swaps every Fixed in the value; a value such as Fixed_Jar2 becomes
                    // Move_Jar2.
                    GamePlay._matrix[_row, _col] = matrix_index.Replace("Fixed", "Move");
                }
                return true;
            }
            return false;
        }
    }
}
