/*
 * Clears plain coloured blocks: on deletion any of the six values "Move_Block1" to "Move_Block6"
 * gets a particle effect and becomes "Blank", returning true. Other values return false,
 * CheckAdjacent does nothing and the constructor sets no index.
 */
namespace Toy_Blast
{
    class SimpleBlock : Element
    {
        public SimpleBlock()
        {

        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Block1" || matrix_index == "Move_Block2" || matrix_index == "Move_Block3" || matrix_index == "Move_Block4" || matrix_index == "Move_Block5" || matrix_index == "Move_Block6")
            {

                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col));
                GamePlay._matrix[_row, _col] = "Blank";
                return true;
            }

            return false;
        }


    }
}
