/*
 * Pops a soap cell on deletion: the cell is blanked and the "Move_Soap" board counter goes up by
 * one. A "bubble" animation and a particle effect are queued, and Generate_Bubble is called for
 * the position.
 */
namespace Toy_Blast
{
    class Soap : Element
    {
        public Soap(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Soap")
            {
                GamePlay._matrix[_row, _col] = "Blank";
                // The counter is indexed directly, so "Move_Soap" must already be a key in
                // _max_element_in_board or the indexer throws KeyNotFoundException.
                GamePlay.Instance._max_element_in_board["Move_Soap"] += 1;
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "bubble", true));
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(1, _row, _col, new int[] { 115, 114, 113, 114, 113 }));

                GamePlay.Instance.Generate_Bubble(_row, _col);
                return true;
            }

            return false;
        }


    }
}
