/*
 * Handles the caged bomb obstacle. Clearing a Fixed_Bomb_Blast cell collects a Cage goal if there
 * is one, plays the ice sound and the cage animation, and frees the bomb by renaming the cell.
 * Neighbouring clears have no effect.
 */
using System;

using Microsoft.Xna.Framework;
using Shared;


namespace Toy_Blast
{
	class BombBlast:Element
	{

		public BombBlast(string _index)
		{

			index = _index;

		}

		public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
		{



		}
		

		public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
		{

			if(matrix_index == "Fixed_Bomb_Blast")
            {

				if (ResourcesToCollect("Cage", out position))
				{

					GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position));


				}

				GamePlay.Instance.ice.PlaySound();
				
				GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true, false));

				// Replace turns "Fixed_Bomb_Blast" into "Move_Bomb_Blast".
				GamePlay._matrix[_row, _col] = matrix_index.Replace("Fixed","Move");


				return true;

			}

			return false;

		}


	}
}
