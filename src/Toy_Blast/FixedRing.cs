/*
 * Forwards a ring cell's deletion to every statue in _listOfStatue, removing each statue that
 * reports itself adjacent; the ring cell itself is not changed here.
 */
namespace Toy_Blast
{
    class FixedRing : Element
    {
        public FixedRing(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Fixed_Ring")
            {
                for (int checkAdj = 0; checkAdj < GamePlay.Instance._listOfStatue.Count; checkAdj++)
                {
                    if (GamePlay.Instance._listOfStatue[checkAdj].CheckForAdjacent(_row, _col))
                    {
                        GamePlay.Instance._listOfStatue.RemoveAt(checkAdj);
                        // Stepping back keeps the shifted element from being skipped: in [A, B],
                        // removing A at 0 moves B to 0, and the next pass checks it.
                        checkAdj--;
                    }
                }
                return true;
            }

            return false;
        }
    }
}
