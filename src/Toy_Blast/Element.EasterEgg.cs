/*
 * Runs an egg through up to three states: Fixed_Easter_Egg breaks its cage into Move_Easter_Egg,
 * Move_Easter_Egg cracks into Move_Chocolate_Egg, and Move_Chocolate_Egg clears to Blank. The last
 * step sends a Chicken image to a Chicken target from the cell's pixel centre and adds one back to
 * the Move_Easter_Egg entry of _max_element_in_board. CheckAdjacent handles only the two Move
 * states, so a caged egg changes only through DeleteBlockFromList.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class EasterEgg : Element
    {
        public EasterEgg(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Move_Easter_Egg")
            {
                GamePlay.Instance.web.PlaySound();
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, rowIndex, colIndex, new int[] { 48, 49, 50, 51, 50, 48, 50, 51 }));
                // Each call advances one state, so a Move_Easter_Egg needs two calls to reach
                // Blank.
                GamePlay._matrix[rowIndex, colIndex] = "Move_Chocolate_Egg";
            }
            else if (matrixValue == "Move_Chocolate_Egg")
            {
                GamePlay.Instance.web.PlaySound();
                // Checked with ContainsKey so only an existing entry is incremented.
                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Easter_Egg"))
                    GamePlay.Instance._max_element_in_board["Move_Easter_Egg"]++;

                if (ResourcesToCollect("Chicken", out position))
                {
                    // This Collect overload takes a pixel position instead of row and column: the
                    // cell centre, leftGap + colIndex * imageWidth + imageWidth / 2 across and the
                    // same with upperGap and imageHeight down.
                    GamePlay.Instance._listOfCollect.Add(new Collect(new Vector2(GamePlay.leftGap + colIndex * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                        GamePlay.upperGap + rowIndex * (GamePlay.imageHeight) + GamePlay.imageHeight / 2), position, 13, "Chicken", 1f, 0));
                }

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, rowIndex, colIndex, new int[] { 52, 53, 54, 52, 54, 54, 52, 54 }));
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
            }
        }



        override public bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            if (matrix_index == "Move_Easter_Egg")
            {
                GamePlay.Instance.web.PlaySound();
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 48, 49, 50, 51, 50, 48, 50, 51 }));
                GamePlay._matrix[_row, _col] = "Move_Chocolate_Egg";
                return true;
            }
            else
            if (matrix_index == "Fixed_Easter_Egg")
            {
                // The cage break collects toward a Cage target, not a Chicken one.
                if (ResourcesToCollect("Cage", out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false, false));
                }

                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));
                // Becomes the uncaged egg, which the next touch or deletion cracks.
                GamePlay._matrix[_row, _col] = "Move_Easter_Egg";
                return true;
            }
            else if (matrix_index == "Move_Chocolate_Egg")
            {
                GamePlay.Instance.web.PlaySound();
                if (ResourcesToCollect("Chicken", out position))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(new Vector2(GamePlay.leftGap + _col * (GamePlay.imageWidth) + GamePlay.imageWidth / 2,
                        GamePlay.upperGap + _row * (GamePlay.imageHeight) + GamePlay.imageHeight / 2), position, 13, "Chicken", 1f, 0));
                }

                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(1, _row, _col, new int[] { 52, 53, 54, 52, 54, 54, 52, 54 }));
                GamePlay._matrix[_row, _col] = "Blank";

                // Here the count rises after the cell is blanked, while CheckAdjacent raises it
                // before collecting; both end with the same count.
                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Easter_Egg"))
                    GamePlay.Instance._max_element_in_board["Move_Easter_Egg"]++;

                return true;
            }
            // Other values return false untouched.
            return false;
        }
    }
}
