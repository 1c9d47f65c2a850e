/*
 * Lets a Fixed_Bowling cell pass a hit on to each entry of _listOfBowling through
 * CheckForAdjacent, dropping every entry that returns true. The cell value itself is never changed
 * here. CheckAdjacent hands over currentColor, DeleteBlockFromList an empty string.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    class FixedBowling : Element
    {
        public FixedBowling(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == ("Fixed_Bowling"))
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                for (int i = 0; i < GamePlay.Instance._listOfBowling.Count; i++)
                {
                    if (GamePlay.Instance._listOfBowling[i].CheckForAdjacent(rowIndex, colIndex, currentColor))
                    {
                        GamePlay.Instance._listOfBowling.RemoveAt(i);
                        // Stepping i back keeps the loop from skipping the entry that slid into
                        // slot i: with entries a, b, c and a removed, i goes to -1, then 0, and b
                        // is checked next.
                        i--;
                    }
                }
            }
        }

        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == ("Fixed_Bowling"))
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                for (int i = 0; i < GamePlay.Instance._listOfBowling.Count; i++)
                {
                    if (GamePlay.Instance._listOfBowling[i].CheckForAdjacent(_row, _col, ""))
                    {
                        GamePlay.Instance._listOfBowling.RemoveAt(i);
                        i--;
                    }
                }

                return true;
            }
            return false;
        }
    }
}
