/*
 * Both handlers are empty: CheckAdjacent does nothing and DeleteBlockFromList always returns
 * false, so no value is ever claimed here.
 */
namespace Toy_Blast
{
    class SodaCan : Element
    {
        public SodaCan(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {

        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            return false;
        }

       
    }
}
