/*
 * Drives piggy bank cells through a chain of states on each deletion; CheckAdjacent here is empty.
 * A caged "Fixed_Pig_Bank" opens to "Move_Pig_Bank", and a caged "Fixed_Thief_Pig" opens to
 * "Move_Thief_Pig". That value becomes "Move_Pig_Bank" on the next hit, and a "Move_Pig_Bank" hit
 * clears the cell. Every step except the last marks the cell touched, and every matched state
 * returns true.
 */
namespace Toy_Blast
{
    class PiggyBank : Element
    {
        public PiggyBank(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Fixed_Pig_Bank")
            {
                if (ResourcesToCollect("Cage", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));

                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Move_Pig_Bank";

                return true;
            }
            else if (matrix_index == "Fixed_Thief_Pig")
            {
                if (ResourcesToCollect("Cage", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));

                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Move_Thief_Pig";

                return true;
            }
            else if(matrix_index == "Move_Thief_Pig")
            {

                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Move_Pig_Bank";

                return true;
            }
            else if (matrix_index == "Move_Pig_Bank")
            {
                if (ResourcesToCollect(matrix_index, out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));

                GamePlay._matrix[_row, _col] = "Blank";
                // The "Move_Pig_Bank" counter rises by one only when that key is present, e.g. 2
                // becomes 3 after a bank is cleared.
                if (GamePlay.Instance._max_element_in_board.ContainsKey(matrix_index))
                    GamePlay.Instance._max_element_in_board[matrix_index] += 1;

                return true;
            }

            return false;
        }


    }
}
