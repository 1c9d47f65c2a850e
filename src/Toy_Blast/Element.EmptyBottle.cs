/*
 * Handles shell cells in two stages: a bare Move_Shell first gains a color character, then a
 * colored shell clears to Blank and goes to a Shell target with its mapped image and scale.
 * CheckAdjacent colors the shell with currentColor and clears only a shell whose last character
 * equals currentColor; DeleteBlockFromList picks a random color from _initial_indexes and clears
 * any colored shell.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    class EmptyBottle : Element
    {
        public EmptyBottle(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int _row, int _col, string _matrixValue)
        {
            if (_matrixValue.Contains("Shell"))
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                if (_matrixValue == "Move_Shell")
                {
                    // With currentColor 3 the value becomes Move_Shell3, which a later matching
                    // touch clears.
                    GamePlay._matrix[_row, _col] = "Move_Shell" + currentColor;
                }
                else
                {
                    if ((_matrixValue[_matrixValue.Length - 1]).ToString() == currentColor)
                    {
                        if (ResourcesToCollect("Shell", out position))
                        {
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
            if (matrix_index.Contains("Shell"))
            {
                if (matrix_index == "Move_Shell")
                {
                    // Next(0, Count) yields 0 to Count - 1, so every entry can be picked; the list
                    // must be non-empty, as Next(0, 0) returns 0 and indexing an empty list
                    // throws.
                    GamePlay._matrix[_row, _col] = "Move_Shell" + GamePlay.Instance._initial_indexes[Shared.MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                }
                else
                {
                    if (ResourcesToCollect("Shell", out position))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13,
                            GamePlay.Instance._image_mapping_data[matrix_index].image_name, GamePlay.Instance._image_mapping_data[matrix_index].scale
                            , 0));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                return true;
            }
            return false;
        }
    }
}
