/*
 * Handles the beach ball obstacle in its caged state, Fixed_Beach, and its free state, Move_Beach.
 * Clearing a caged ball breaks the cage, collecting a Cage goal if there is one, and leaves a free
 * ball in the cell. A free ball that is cleared directly or next to a clear is either collected
 * for its goal or explodes. It then adds one to the board's Move_Beach tally and leaves the cell
 * blank.
 */
using Microsoft.Xna.Framework;
using Shared;


namespace Toy_Blast
{
	class BeachBall:Element
	{

		public BeachBall(string _index)
		{

			index = _index;

		
		}

		public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
		{

			// Neighbouring clears affect only a free ball; a caged ball ignores them.
			if (matrixValue == "Move_Beach")
			{
				if (ResourcesToCollect(matrixValue, out position))
				{

					GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, GamePlay.delayCollect));


				}
				else
				{

					GamePlay.Instance._xml_animations.Add(new Xml_Animation(rowIndex, colIndex, "acorn_explosion_", true, false));

				}

				// The key check avoids the exception the dictionary indexer throws for a missing
				// key.
				if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Beach"))
				{

					GamePlay.Instance._max_element_in_board["Move_Beach"] += 1;

				}

				GamePlay._matrix[rowIndex, colIndex] = "Blank";

			}
		}

		public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
		{
			if (matrix_index == "Fixed_Beach")
			{

				if (ResourcesToCollect("Cage", out position))
				{

					GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position));


				}

				GamePlay.Instance.ice.PlaySound();
				GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));
				// Also marks this cell in _is_adjacent_touch when the cage breaks.
				GamePlay.Instance._is_adjacent_touch[_row, _col] = true;

				GamePlay._matrix[_row, _col] = "Move_Beach";

				return true;
			}
			else if (matrix_index == "Move_Beach")
			{

				if (ResourcesToCollect(matrix_index, out position))
				{

					GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position));
					GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect(matrix_index, _row, _col, false));

				}
				else
				{

					GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "acorn_explosion_", true, false));


				}


				if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Beach"))
				{

					GamePlay.Instance._max_element_in_board["Move_Beach"] += 1;

				}

				GamePlay._matrix[_row, _col] = "Blank";


				return true;

			}

			// Returns true only when this element handled the cell; any other value is left to
			// other elements.
			return false;

		}



	}
}
