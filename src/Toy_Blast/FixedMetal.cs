/*
 * Clears a metal cell only through DeleteBlockFromList, since CheckAdjacent is empty and a
 * neighbouring blast leaves it in place. On deletion it may register a collectible, adds a
 * particle effect, writes "Blank" and returns true, and any other value returns false.
 */
namespace Toy_Blast
{
    class FixedMetal : Element
    {
        public FixedMetal(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Fixed_Metal")
            {
                if (ResourcesToCollect(matrix_index, out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0));
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));
                GamePlay._matrix[_row, _col] = "Blank";
                return true;
            }

            return false;
        }

    }
}
