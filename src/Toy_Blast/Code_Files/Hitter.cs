/*
 * Runs the color-blast power-up: it scans GamePlay._matrix for cells whose string contains
 * Move_Block and whose last character matches its color, and either marks them for deletion or
 * turns them into rotor or bomb powers. For each target it creates a Shoot beam, staggered by 3
 * frames per target, that grows from the blast's centre to that cell. The owner calls Update each
 * frame with this blast's index in GamePlay._list_of_color_blast, and calls Draw or DrawOverRing
 * to render. Once every beam has finished growing, Update removes one beam per call. When no beams
 * remain, the blast removes itself from the shared list and adds a particle effect. JamJar builds
 * a list of grid points from a start cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Timers;
using Shared;
using System.Runtime.CompilerServices;
using TweenEngine;


namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// A single color blast on the board, together with the beams it fires at same-colored blocks.
    /// </summary>
    class Color_Blast :StaticThing
    {

        Vector2 position;
        string color;
        /// <summary>
        /// One beam per target cell, in row-major scan order; each beam's start delay grows by 3
        /// for each entry before it.
        /// </summary>
        List<Shoot> _list_of_shooting_point = new List<Shoot>();
        /// <summary>
        /// True when the blast converts targets into powers instead of clearing them; it suppresses
        /// the collect step in Update.
        /// </summary>
        bool is_create_power;
        /// <summary>
        /// Set by the start-position constructor; in that case the scan includes the blast's own
        /// cell and does not blank it.
        /// </summary>
        public bool is_ring_tool;
        /// <summary>
        /// Alpha multiplier for the blast sprite in Draw; 1 is fully opaque.
        /// </summary>
        float transparent;
        /// <summary>
        /// When false, finishing the blast never adds a Collect entry, even if resources are still
        /// to be collected.
        /// </summary>
        bool _check_for_collect;

        /// <summary>
        /// Places the blast at the centre of its cell. For example, col 2 gives x = leftGap + 2.5 *
        /// imageWidth. A non-empty change selects the power-conversion path.
        /// </summary>
        public Color_Blast(int row, int col, string _color, string change = "")                                          //row is the position mentioned matrix row index of color_blast and col is matrix collomn index of color_blast.It getting color of the the color_blast. 
        {
            color = _color; //saving mandetory data in member variable.

            position = new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2);  //calculating position of color_blast in gameboard.

            is_ring_tool = false;
            transparent = 1;
            _check_for_collect = true;

            // With a change value the targets become powers and is_create_power is set. Otherwise
            // achievement 27 is initialized and the plain clearing scan runs.
            if (change != "")  // change it not null means pass from calling function for realign and change some color-blast into rotor,bomb and rotor bomb.
            {
                Color_TO_Change_Code(row, col, change, _color);
                is_create_power = true;
            }
            else {
                GamePlay.Instance.Initialize_Achievement(27);
                is_create_power = false;
                ColorBlastCode(row, col, _color);
            }

        }
        /// <summary>
        /// Variant that starts from an explicit screen position and has no owning cell;
        /// is_ring_tool is set before ColorBlastCode, so the ring branch is taken.
        /// </summary>
        public Color_Blast(Vector2 start_position, int row, int col, string _color,float transparency = 1,bool is_check_for_collect = true)                                          //row is the position mentioned matrix row index of color_blast and col is matrix collomn index of color_blast.It getting color of the the color_blast. 
        {
            color = _color; //saving mandetory data in member variable.
            
            position = start_position;

            transparent = transparency;
            is_create_power = false;
            is_ring_tool = true;
            _check_for_collect = is_check_for_collect;
            
            ColorBlastCode(row, col, _color);
        }
        

        /// <summary>
        /// Fills _list_of_shooting_point and GamePlay._listOfMatchedBlock with matching blocks.
        /// Cells already in the matched list are skipped, so two blasts do not claim the same
        /// block.
        /// </summary>
        public void ColorBlastCode(int rowIndex, int colIndex, string color)
        {

            int delay = 0;

            // Ring-tool branch: every cell is scanned, including (rowIndex, colIndex), and no cell
            // is marked Blank.
            if (is_ring_tool)
            {
                for (int i = 0; i < GamePlay.rows; i++)
                {
                    for (int j = 0; j < GamePlay.cols; j++)
                    {
                        if (GamePlay._matrix[i, j].Contains("Move_Block"))     //matrix whchi contain simple block(yellow,red,blue,green)
                        {
                            // The color is encoded as the final character of the cell string; the
                            // IsInMatchedBlocks check prevents duplicate entries.
                            if (GamePlay._matrix[i, j][GamePlay._matrix[i, j].Length - 1].ToString() == color && !GamePlay.Instance.IsInMatchedBlocks(i, j))              //fetching a final_close with yellow,red,blue ,green
                            {
                                GamePlay.Instance._listOfMatchedBlock.Add(new Block(i, j, "Color_Blast"));                  // store color element oin matched color in list.

                                _list_of_shooting_point.Add(new Shoot(position, i, j, delay));
                                // Staggers beams: the first target starts at once, the second
                                // waits 3 frames, the third waits 6, and so on.
                                delay += 3;
                            }
                        }
                    }
                }
                return;
            }
            else {
                for (int i = 0; i < GamePlay.rows; i++)
                {
                    for (int j = 0; j < GamePlay.cols; j++)
                    {
                        // Skips the blast's own cell, which is set to Blank after the scan.
                        if ((i != rowIndex || j != colIndex))
                        {
                            if (GamePlay._matrix[i, j].Contains("Move_Block"))     //matrix whchi contain simple block(yellow,red,blue,green)
                            {
                                if (GamePlay._matrix[i, j][GamePlay._matrix[i, j].Length - 1].ToString() == color && !GamePlay.Instance.IsInMatchedBlocks(i, j))              //fetching a final_close with yellow,red,blue ,green
                                {
                                    GamePlay.Instance._listOfMatchedBlock.Add(new Block(i, j, "Color_Blast"));                  // store color element oin matched color in list.

                                    _list_of_shooting_point.Add(new Shoot(position, i, j, delay));
                                    delay += 3;
                                }
                            }
                        }
                    }
                }

                GamePlay._matrix[rowIndex, colIndex] = "Blank";//mark color_block index as blank.

            }
        }
        /// <summary>
        /// Picks a power type for every same-colored block except the blast's own cell, without
        /// checking the matched-block list. The chosen type is written to the matrix only when its
        /// beam lands (see Shoot.Movement).
        /// </summary>
        private void Color_TO_Change_Code(int rowIndex, int colIndex, String change, string color)
        {
            int max_range = 0;
            int min_range = 0;

            // Random.Next excludes its upper bound. Rotor gives 0 or 1 (horizontal or vertical),
            // Bomb gives only 2, and Rotor_Bomb gives 0 to 2. Any other value leaves both bounds
            // at 0, so Next returns 0 and the horizontal type is chosen.
            switch (change)
            {
                case "Rotor":
                    max_range = 2;
                    min_range = 0;
                    break;
                case "Bomb":
                    max_range = 3;
                    min_range = 2;
                    break;
                case "Rotor_Bomb":
                    min_range = 0;
                    max_range = 3;
                    break;
            }

            int delay = 0;
            for (int i = 0; i < GamePlay.rows; i++)
            {
                for (int j = 0; j < GamePlay.cols; j++)
                {
                    if ((i != rowIndex || j != colIndex))
                    {
                        if (GamePlay._matrix[i, j].Contains("Move_Block"))     //matrix whchi contain simple block(yellow,red,blue,green)
                        {
                            if (GamePlay._matrix[i, j][GamePlay._matrix[i, j].Length - 1].ToString() == color)              //fetching a final_close with yellow,red,blue ,green
                            {
                                int random = MainPage.ran.Next(min_range, max_range);
                                string set_index = "";
                                switch(random)
                                {
                                    case 0:
                                        set_index = "Move_Horizontal_Blast";
                                        break;
                                    case 1:
                                        set_index = "Move_Vertical_Blast";
                                        break;
                                    case 2:
                                        set_index = "Move_Bomb_Blast";
                                        break;
                                }
                                // The power name travels with the beam, which marks it as a
                                // conversion beam rather than a clearing beam.
                                _list_of_shooting_point.Add(new Shoot(position, i, j, delay,set_index));
                                delay += 3;
                            }
                        }
                    }
                }
            }
            GamePlay._matrix[rowIndex, colIndex] = "Blank";
        }
        /// <summary>
        /// remove must be this blast's current index in GamePlay._list_of_color_blast, because the
        /// final step removes that index.
        /// </summary>
        public void Update(int remove)
        {

            // An empty list also counts as all active, in which case nothing is removed here and
            // the cleanup below runs.
            if (IsAllActive())
            {
                for (int i = 0; i < _list_of_shooting_point.Count; i++)
                {
                    // The loop breaks after its first pass, so exactly one beam (the oldest) is
                    // resolved and dropped per Update call.
                    _list_of_shooting_point[i].RemoveElement();
                    _list_of_shooting_point.RemoveAt(i);
                    break;
                }
            }
            else {
                // Movement returns false on every path, so this loop only advances beam animations
                // and never removes entries itself.
                for (int i = 0; i < _list_of_shooting_point.Count; i++)
                {
                    if (_list_of_shooting_point[i].Movement() == true)
                    {
                        _list_of_shooting_point.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Cleanup runs once no beams remain.
            if (_list_of_shooting_point.Count == 0)
            {
                // Power-conversion blasts and blasts created with is_check_for_collect false never
                // add a Collect entry.
                if(!is_create_power && _check_for_collect)
                {
                    int _collect_id = -1;
                    if(GamePlay.Instance.ResourcesToCollect("Collect_Color_Blast", out _collect_id))
                        GamePlay.Instance._listOfCollect.Add(new Collect(position, _collect_id, 13, GamePlay.Instance._image_mapping_data["Move_Color_Blast_" + color].image_name, 0.5f, 0));
                }
                // Removes this blast by index, so the caller must not rely on later indices
                // staying put during the same pass.
                GamePlay.Instance._list_of_color_blast.RemoveAt(remove);
                GamePlay.Instance.mono_particle_effects.Add(new MonoParticleEffect("same", position, GamePlay.Instance._image_mapping_data["Move_Color_Blast_" + color].image_name));
            }
        }

        /// <summary>
        /// True only when every beam has reached full length (canMove). It returns false as soon as
        /// one beam is still delayed or growing.
        /// </summary>
        public bool IsAllActive() {
            for (int i = 0; i < _list_of_shooting_point.Count; i++)
            {
                if (!_list_of_shooting_point[i].canMove)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Draws the blast sprite at 0.8 times the orientation scale, faded by transparent, then
        /// draws each beam over it.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            string image_name = GamePlay.Instance._image_mapping_data["Move_Color_Blast_" + color].image_name;
            spriteBatch.Draw(GamePlay.Instance._assets[13], position, GamePlay._sprites[image_name]._source, Color.White * transparent, GamePlay._sprites[image_name].angle, GamePlay._sprites[image_name].center, 0.8f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);

            for (int i = 0; i < _list_of_shooting_point.Count; i++)
            {
                _list_of_shooting_point[i].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Draws only the beams, without the blast sprite itself.
        /// </summary>
        public void DrawOverRing(SpriteBatch spriteBatch) {

            for (int i = 0; i < _list_of_shooting_point.Count; i++)
            {
                _list_of_shooting_point[i].Draw(spriteBatch);
            }
        }
    }
    /// <summary>
    /// A lightning beam from a start point to a board cell: it waits out its delay, then widens its
    /// source rectangle by 25 pixels per frame until it spans the full sprite.
    /// </summary>
    class Shoot : StaticThing
    {

        public int rowIndex;
        public int colIndex;
        /// <summary>
        /// delay counts frames from 0 up to max_delay before the beam starts growing.
        /// </summary>
        int delay, max_delay;
        /// <summary>
        /// Set once the beam has reached full sprite width; at that moment its effect on the cell
        /// is applied.
        /// </summary>
        public bool canMove;
        string setIndex;
        Vector2 start, end, tangent;
        float length, angle;
        Vector2 position;
        /// <summary>
        /// Animation frame index for the dianhu_N sprites, cycling from 0 to 29.
        /// </summary>
        int light_number;
        /// <summary>
        /// Visible width, in source pixels, of the beam sprite; it grows by 25 per frame.
        /// </summary>
        int progress;
        /// <summary>
        /// Scales the dianhu_1 sprite width to the start–end distance. For example, a 400-pixel gap
        /// with a 200-pixel-wide sprite gives scale 2.
        /// </summary>
        float scale;

        /// <summary>
        /// The end point uses the same cell-centre formula as Color_Blast, so the beam ends in the
        /// middle of the target cell.
        /// </summary>
        public Shoot(Vector2 inCurrent, int row, int col, int _max_delay,string _set_index = "") { 
            rowIndex = row;
            colIndex = col;
            canMove = false;
            max_delay = _max_delay;
            setIndex = _set_index;
            start = inCurrent;
            end = new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2);


            // The beam is drawn at the midpoint of start and end, rotated by the direction angle,
            // so one sprite spans the whole gap.
            tangent = end - start;
            length = tangent.Length();
            
            angle = (float)Math.Atan2(tangent.Y, tangent.X);
            position = (start+end) / 2f;
            light_number = 0;
            // Height is scaled by scale * 1.25 in DrawLight, so thickness follows length.
            scale = length / GamePlay._sprites["dianhu_1"]._source.Width;
        }

        /// <summary>
        /// Crops the current frame to width progress and draws it rotated by the sprite's own angle
        /// plus the beam angle.
        /// </summary>
        private void DrawLight(SpriteBatch spriteBatch)
        {
            String sprite = "dianhu_" + light_number;
            spriteBatch.Draw(GamePlay.Instance._animation_assets[4], position, new Rectangle(GamePlay._sprites[sprite]._source.X, GamePlay._sprites[sprite]._source.Y, progress, GamePlay._sprites[sprite]._source.Height), Color.White, GamePlay._sprites[sprite].angle + angle, new Vector2(GamePlay._sprites[sprite].center.X, GamePlay._sprites[sprite].center.Y), new Vector2(scale, scale * 1.25f), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Advances the beam by one frame. The return value is always false; completion is
        /// signalled through canMove instead.
        /// </summary>
        public bool Movement() {
            // Wraps after frame 29, so frames 0 to 29 repeat.
            if (light_number < 29){
                light_number++;
            }
            else{
                light_number = 0;
            }
            
            if (!canMove)
            {
                // Nothing grows until delay reaches max_delay; a beam with max_delay 6 waits 6
                // frames.
                if (delay < max_delay)
                    delay++;
                else if (progress*scale < length)
                {
                    // Clamps progress to the sprite width on the final step, instead of
                    // overshooting by up to 24 pixels.
                    if (progress + 25 < GamePlay._sprites["dianhu_1"]._source.Width)
                        progress += 25;
                    else {
                        progress = GamePlay._sprites["dianhu_1"]._source.Width;
                        AudioManager.PlaySound("MagnetShoot");
                        canMove = true;
                        // A conversion beam writes the power name into the matrix, resets that
                        // cell's bomb-move counter to -1 and shows 150 points. A clearing beam
                        // shows 50 points, labelled with the cell's current content.
                        if (setIndex != "")
                        {
                            GamePlay._matrix[rowIndex, colIndex] = setIndex;
                            GamePlay.Instance._bombMovesMatrix[rowIndex, colIndex] = -1;
                            GamePlay.Instance.listOfMovingScore.Add(new ShowPoints(end, 150));// to show score text

                        }
                        else {
                            GamePlay.Instance.listOfMovingScore.Add(new ShowPoints(end, 50, GamePlay._matrix[rowIndex, colIndex]));// to show score text
                        }
                    }
                    
                }
                    
            }
            // The caller in Color_Blast.Update relies on this never being true; beams are dropped
            // there one at a time once all are active.
            return false;
        }

        /// <summary>
        /// Applies the beam's effect when Color_Blast.Update drops it. Clearing beams delete their
        /// matched-block entries at this cell. Conversion beams fire whichever power the cell holds
        /// now.
        /// </summary>
        public void RemoveElement() {
            if (setIndex == "") {
                // Matches on row and column, so any matched entry at this cell is deleted through
                // DeleteBlockFromList and then removed from the list.
                for (int i = 0; i < GamePlay.Instance._listOfMatchedBlock.Count; i++) {
                    if (GamePlay.Instance._listOfMatchedBlock[i].Row == rowIndex && GamePlay.Instance._listOfMatchedBlock[i].Col == colIndex) {
                        GamePlay.Instance._listOfMatchedBlock[i].DeleteBlockFromList(rowIndex, colIndex);
                        GamePlay.Instance._listOfMatchedBlock.RemoveAt(i);
                    }
                }
                return;
            }
               
            // Reads the live matrix value. If the cell no longer holds one of these powers, the
            // default case does nothing.
            switch (GamePlay._matrix[rowIndex, colIndex])
            {
                case "Move_Horizontal_Blast":
                    GamePlay.Instance.HorizontalGemRowBlast(rowIndex, colIndex, false, true, true, 8, true, true);
                    break;
                case "Move_Vertical_Blast":
                    GamePlay.Instance.VerticalGemColumnBlast(rowIndex, colIndex, false, true, true, 8, true, true);
                    break;
                case "Move_Bomb_Blast":
                    GamePlay.Instance.BombGemDeletion(rowIndex, colIndex);
                    break;
                default:
                    break;
            }

        }

        public void Draw(SpriteBatch spriteBatch) {

            DrawLight(spriteBatch);
           
        }

    }
    /// <summary>
    /// Collects board points derived from a starting row and column.
    /// </summary>
    class JamJar : StaticThing
    {
        int _start_row;
        int _start_col;

        int element_per_row_coloumn;


        List<Microsoft.Xna.Framework.Point> _listOfPoints = new List<Microsoft.Xna.Framework.Point>();

        /// <summary>
        /// Adds (_row, _col) once, then once more for each of element_per_col, giving
        /// element_per_col + 1 entries.
        /// </summary>
        public JamJar(int _row,int _col,int element_per_row,int element_per_col)
        {
            _listOfPoints.Add(new Microsoft.Xna.Framework.Point(_row, _col));
            for (int i = 0; i < element_per_col; i++)
            {
                _listOfPoints.Add(new Microsoft.Xna.Framework.Point(_row, _col));
            }

            for (int j = 0; j < element_per_row; j++)
            {
               
            }
        }

    }
}
