/*
 * A block queued for removal after a match. Update can wait a set number of calls, then clears its
 * cell. Power-ups that are already triggered are only collected and blanked. Any other value goes
 * through DeleteBlockFromList, which first lets fixed items and elements claim the cell, then
 * removes the value and sets off bombs, line blasts or color blasts. _is_adjacent_touch guards
 * against repeat work on the same cell. Bubbles on a cleared cell are popped and collected when a
 * bubble target exists. ResourcesToCollect links a matrix value to its slot in the level's target
 * list.
 */
using Microsoft.Xna.Framework;
using Shared;
using System;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Block : StaticThing
    {
        /// <summary>
        /// //Row and Col for Block position in Matrix
        /// </summary>
        private int _Row;
        /// <summary>
        /// Set by the first constructor and "" by default. The delayed constructor leaves it null.
        /// </summary>
        public string attaching_object;
        //property Row
        public int Row
        {
            get
            {
                return _Row;
            }
            set
            {
                _Row = value;
            }
        }

        private int _Col;
        /// <summary>
        /// With no delay argument, max_delay stays 0, so Update acts on its first call.
        /// </summary>
        public Block(int row, int col, string _attached_with ="")
        {
            _Row = row;
            _Col = col;
            attaching_object = _attached_with; 
        }
        int max_delay;
        int delay;
        /// <summary>
        /// A delay of 3 makes Update return three times and clear the block on the fourth call.
        /// </summary>
        public Block(int row, int col,int delay)
        {
            _Row = row;
            _Col = col;
            this.max_delay = delay;
        }

        //Property Col
        public int Col
        {
            get
            {
                return _Col;
            }
            set
            {
                _Col = value;
            }
        }

        /// <summary>
        /// Update to remove block from matched list
        /// </summary>
        /// <param name="list_index"></param>
        public void Update(int list_index)
        {
            // Each early return also skips the RemoveAt at the end, so the block stays queued
            // until the delay has run out.
            if(delay < max_delay) { delay++;return; }

            // The cell value is read again at removal time, so it reflects anything that changed
            // during the delay.
            string value = GamePlay._matrix[Row, Col];
            int target_index;
            // A power-up that reaches this point is collected and blanked here without firing
            // again.
            if (value == "Move_Bomb_Blast")
            {
                if (ResourcesToCollect(value, out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(Row, Col, target_index,0,false,false));
                }
                GamePlay._matrix[Row, Col] = "Blank";
                
                /*adjacent programming start*/
                //check for bubble
                CheckForBubble(Row, Col);
                /*adjacent programming end*/
            }
            else if (value == "Move_Vertical_Blast")
            {
                // Vertical and horizontal blasts share one target key, H_V_Blast.
                if (ResourcesToCollect("H_V_Blast", out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(Row, Col, target_index,0,false,false));
                }
                GamePlay._matrix[Row, Col] = "Blank";
                
                /*adjacent programming start*/
                //check for bubble
                CheckForBubble(Row, Col);
                /*adjacent programming end*/
            }
            else if (value == "Move_Horizontal_Blast")
            {
                if (ResourcesToCollect("H_V_Blast", out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(Row, Col, target_index,0,false,false));
                }
                GamePlay._matrix[Row, Col] = "Blank";

                /*adjacent programming start*/
                //check for bubble
                CheckForBubble(Row, Col);
                /*adjacent programming end*/
            }
            else if (value.Contains("Move_Color"))
            {
                // The color is the last character of the value; a value ending in X looks up
                // Move_Color_Blast_X for its fly-to-target image.
                string color = value[value.Length-1].ToString() ?? "";
                if (ResourcesToCollect("Collect_Color_Blast", out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(new Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + GamePlay.imageHeight * Row + GamePlay.imageHeight / 2), target_index, 13, GamePlay.Instance._image_mapping_data["Move_Color_Blast_"+color].image_name, 0.5f));
                }
                GamePlay._matrix[Row, Col] = "Blank";

                /*adjacent programming start*/
                //check for bubble
                CheckForBubble(Row, Col);
                /*adjacent programming end*/
            }
            else
            {
                // Any value that is not a triggered power-up is removed through the full deletion
                // path.
                DeleteBlockFromList(Row, Col);
            }
            // list_index must be this block's current index in _listOfMatchedBlock.
            GamePlay.Instance._listOfMatchedBlock.RemoveAt(list_index);
        }

        /// <summary>
        /// The same as the bubble step in DeleteBlockFromList, but with no cell-value condition and
        /// no sound.
        /// </summary>
        private void CheckForBubble(int row, int col)
        {
            int target_index = -1;
            if (GamePlay.Instance._Bubble_matrix[row, col])
            {
                if (ResourcesToCollect("Bubble", out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(row, col, target_index, 13, "Bubble", GamePlay.Instance._image_mapping_data["Bubble"].scale));
                }
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", row, col, false));
                GamePlay.Instance._Bubble_matrix[row, col] = false;
            }
        }

        /// <summary>
        /// To delete the Element
        /// </summary>
        /// <param name="_row"></param>
        /// <param name="_col"></param>
        public void DeleteBlockFromList(int _row, int _col, bool notCheckPower = false)
        {
            // Deletes whatever sits at the cell, then follows on with effects and power-up chains.
            // notCheckPower set to true stops line blasts from firing; they are only blanked with
            // a particle effect.
            string value = GamePlay._matrix[_row, _col];
            // The cell value is stored in Element.matrix_index before any element is asked to
            // handle the cell.
            Element.matrix_index = value;
            if (GamePlay.Instance._is_adjacent_touch[_row, _col])     //If this matrix value is already checked for adjacency then return.
            {
                return;
            }
            // The first fixed item that claims the cell, such as a coin stepping up a stage, ends
            // the deletion.
            for (int i = 0; i < GamePlay.Instance._list_of_fixed_items.Count; i++)
            {
                   if(GamePlay.Instance._list_of_fixed_items[i].CheckForAdjacentColor(_row,_col,"", value))
                {
                    return;
                }
            }
            // Next, the first element that handles the cell ends the deletion. The bubble step
            // below is then skipped as well.
            for (int i = 0; i < GamePlay.Instance._list_of_elements.Count; i++)
            {
                if (GamePlay.Instance._list_of_elements[i].DeleteBlockFromList(_row, _col, notCheckPower))
                {
                    return;
                }
            }
            // These values cannot be destroyed here, so they are left in place.
            if (value == "None" || value == "Fixed_Igloo" || value == "Move_Teddy_Box" || value == "Move_Teddy"|| value == "Move_Ginger")
            {
                return;
            }
            
            else if (value == "Move_Bomb_Blast")
            {
                // The cell is marked before BombGemDeletion, so if the cascade reaches this cell
                // again the method returns at the top check.
                GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                int target_index;
                if (ResourcesToCollect(value, out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, target_index,0,false,false));
                }
                GamePlay._matrix[_row, _col] = "Blank";
                GamePlay.Instance.BombGemDeletion(_row, _col, false);
            }
            else
            {
               
                int target_index;
                // When the value is itself a level target, it is collected, blanked and counted in
                // _max_element_in_board, which keeps it from matching any later branch.
                if (ResourcesToCollect(value, out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, target_index,0,false,false));
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(value, _row, _col,false));
                    GamePlay._matrix[_row, _col] = "Blank";
                    if(GamePlay.Instance._max_element_in_board.ContainsKey(value))
                    GamePlay.Instance._max_element_in_board[value] += 1;
                }
                else if (value.Contains("Bmb"))
                {
                    // Shows a small explosion, sets the move counter at this cell to -1 and blanks
                    // the cell.
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row,_col,"move_bomb_small", true, false));
                    GamePlay.Instance._bombMovesMatrix[_row, _col] = -1;
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else if (!notCheckPower && value == "Move_Vertical_Blast")
                {

                    // The cell is marked and blanked before the column blast, so the blast does
                    // not fire again from this cell.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    if (ResourcesToCollect("H_V_Blast", out target_index))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, target_index,0,false,false));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                    GamePlay.Instance.VerticalGemColumnBlast(_row, _col, false, true);
                }
                else if (!notCheckPower && value == "Move_Horizontal_Blast")
                {
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    if (ResourcesToCollect("H_V_Blast", out target_index))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, target_index,0,false,false));
                    }
                    GamePlay._matrix[_row, _col] = "Blank";
                    GamePlay.Instance.HorizontalGemRowBlast(_row, _col, false, true);
                }
                else if (value.Contains("Move_Color"))
                {
                    // The cell is not blanked here; ColorBlastCode gets the color from the value's
                    // last character.
                    GamePlay.Instance._is_adjacent_touch[_row, _col] = true;
                    GamePlay.Instance.ColorBlastCode(_row, _col, value[value.Length - 1].ToString() ?? "");
                }
                else if (value != "Blank")
                {
                    // Any other value that is not already blank, including a line blast when
                    // notCheckPower is true, is removed with a particle effect.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(value,_row,_col, false));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
            }
            //check for bubble
            if(GamePlay.Instance._Bubble_matrix[_row,_col] && value.Contains("Move_Block"))
            {
                // Only cells that held a Move_Block value pop their bubble here, and each one
                // plays the crush sound.
                int target_index = -1;
                if (ResourcesToCollect("Bubble", out target_index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, target_index, 13, "Bubble", GamePlay.Instance._image_mapping_data["Bubble"].scale));
                }
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", _row, _col, false));
                GamePlay.Instance._Bubble_matrix[_row, _col] = false;
                AudioManager.PlaySound("BubbleCrush");
            }
        }

        /// <summary>
        /// Scans the targets in order and returns the index of the first whose Index matches. With
        /// no match, it returns false and sets _pos to -1.
        /// </summary>
        private bool ResourcesToCollect(string index, out int _pos)
        {
            _pos = -1;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                if (index == GamePlay.Instance._list_of_target[i].Index)
                {
                    _pos = i;
                    return true;
                }
            }
            return false;
        }
    }
}
