/*
 * Routes hits on a stack cell to the stack objects in _listOfStack. A neighbouring blast marks the
 * cell touched and passes the position and currentColor to each stack. A direct deletion passes
 * only the position and returns true for "Fixed_Stack", without altering the board here.
 */
using Microsoft.Xna.Framework;

namespace Toy_Blast
{
    class FixedStack : Element
    {
        public FixedStack(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Fixed_Stack")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                for (int checkAdj = 0; checkAdj < GamePlay.Instance._listOfStack.Count; checkAdj++)
                {
                    // Stacks whose _is_adjacent_touch is already set are skipped, so a stack
                    // already flagged is not offered the hit again.
                    if (!(GamePlay.Instance._listOfStack[checkAdj]._is_adjacent_touch))
                    {
                        GamePlay.Instance._listOfStack[checkAdj].CheckForAdjacent(rowIndex, colIndex, currentColor);
                    }
                }

            }

        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Fixed_Stack")
            {
                for (int checkAdj = 0; checkAdj < GamePlay.Instance._listOfStack.Count; checkAdj++)
                {
                    if (!(GamePlay.Instance._listOfStack[checkAdj]._is_adjacent_touch))
                    {
                        GamePlay.Instance._listOfStack[checkAdj].CheckForAdjacent(_row, _col);
                    }
                }
                return true;
            }

            return false;
        }


    }
}
