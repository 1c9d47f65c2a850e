/*
 * Moves pumpkin cells through three stages, One, Two and Three, and then clears them. Both a
 * neighbouring blast and a direct deletion advance the stage by one and add a "collect" particle
 * effect at the cell's pixel centre. From Three the cell becomes "Blank", a "Pearl" collectible is
 * registered when allowed and the "Move_Pumpkin_One" counter is raised. A caged pumpkin is only
 * freed by deletion, turning "Fixed_Pumpkin_One" into "Move_Pumpkin_One", so four deletions clear
 * it.
 */
using Microsoft.Xna.Framework;
using System;

namespace Toy_Blast
{
    class Pumpkin : Element
    {
        public Pumpkin(string _index)
        {
            index = _index;
        }

        public override void CheckAdjacent(int rowIndex, int colIndex, string matrixValue)
        {
            if (matrixValue == "Move_Pumpkin_One")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                GamePlay._matrix[rowIndex, colIndex] = "Move_Pumpkin_Two";

                // The effect sits at the middle of the cell: with leftGap 40, imageWidth 60 and
                // column 2, x is 40 + 120 + 30 = 190. The y value is built the same way from
                // upperGap, the row and imageHeight.
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + colIndex * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                 GamePlay.upperGap + rowIndex * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
            }
            else if (matrixValue == "Move_Pumpkin_Two")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                GamePlay._matrix[rowIndex, colIndex] = "Move_Pumpkin_Three";

                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + colIndex * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                GamePlay.upperGap + rowIndex * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
            }
            else if (matrixValue == "Move_Pumpkin_Three")
            {
                GamePlay.Instance._is_adjacent_touch[rowIndex, colIndex] = true;
                // On the final stage reached by a blast, the collectible uses
                // GamePlay.delayCollect as its delay, whereas the deletion path passes 0.
                if (ResourcesToCollect("Pearl", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(rowIndex, colIndex, position, 13, "Pearl", 0.67f, GamePlay.delayCollect));
                // The counter is keyed on the first stage name, not the current value, so every
                // cleared pumpkin counts against "Move_Pumpkin_One". It is only raised when that
                // key exists.
                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Pumpkin_One"))
                    GamePlay.Instance._max_element_in_board["Move_Pumpkin_One"] += 1;

                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + colIndex * GamePlay.imageWidth + GamePlay.imageWidth / 2,
               GamePlay.upperGap + rowIndex * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                GamePlay._matrix[rowIndex, colIndex] = "Blank";
            }


        }

        public override bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            // Breaking the cage only swaps "Fixed" for "Move", so the pumpkin starts at stage One
            // with no stage used up.
            if (matrix_index == "Fixed_Pumpkin_One")
            {
                if (ResourcesToCollect("Cage", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 0, false));

                GamePlay.Instance.ice.PlaySound();
                GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "iron_cage_explode_animation_", true));
                GamePlay._matrix[_row, _col] = matrix_index.Replace("Fixed", "Move");
                return true;
            }
            else if (matrix_index == "Move_Pumpkin_One")
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Move_Pumpkin_Two";
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                return true;
            }
            else if(matrix_index == "Move_Pumpkin_Two")
            {
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                GamePlay._matrix[_row, _col] = "Move_Pumpkin_Three";
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
               GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                return true;
            }
            else if(matrix_index == "Move_Pumpkin_Three")
            {
                if (ResourcesToCollect("Pearl", out position))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, position, 13, "Pearl", 0.67f, 0));
                if (GamePlay.Instance._max_element_in_board.ContainsKey("Move_Pumpkin_One"))
                    GamePlay.Instance._max_element_in_board["Move_Pumpkin_One"] += 1;
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect("collect", new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
              GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2)));
                GamePlay._matrix[_row, _col] = "Blank";
                return true;
            }

            

            return false;
        }


    }
}
