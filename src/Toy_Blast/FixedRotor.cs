/*
 * Lets rotors react to a touched rotor cell: CheckAdjacent marks the cell touched and hands its
 * position, currentColor and the cell value to every entry in _listOfRotor. DeleteBlockFromList
 * changes nothing and only reports whether the value is "Fixed_Rotor".
 */
using Microsoft.Xna.Framework;

namespace Toy_Blast
{
    class FixedRotor : Element
    {
        public FixedRotor(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Fixed_Rotor")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                for (int i = 0; i < GamePlay.Instance._listOfRotor.Count; i++)
                {
                    GamePlay.Instance._listOfRotor[i].CheckForAdjacentColor(rowIndex, colIndex, currentColor, matrixValue);
                }
            }
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            return matrix_index == "Fixed_Rotor";
        }


    }
}
