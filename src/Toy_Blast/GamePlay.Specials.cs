using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Shared;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using Pet_Blast_Rescue.Script.Code_Files;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// Specials and their combinations, the five powers of the bottom bar, and what the obstacle
    /// classes ask of the board.
    /// </summary>
    internal sealed partial class GamePlay : GameScreen
    {
        #region Specials

        /// <summary>
        /// Fires a rocket along the row: every cell of the row is hit as the rocket passes it. A
        /// power tool fires one rocket from the row's first cell instead of two from the cell.
        /// </summary>
        public void HorizontalGemRowBlast(int row, int col, bool is_tool = false, bool is_show_rocket = false, bool is_check_for_collect = false, int rocket_index = 8, bool is_create_fog = true, bool can_blank = true)
        {
            if (!is_tool)
            {
                _matrix[row, col] = "Blank";
                _is_adjacent_touch[row, col] = true;
            }
            for (int j = 0; j < cols; j++)
            {
                if (_matrix[row, j] != "None" && !IsInMatchedBlocks(row, j))
                    _listOfMatchedBlock.Add(new Block(row, j, "Rocket"));
            }
            is_rocket_tool = is_tool;
            line_Bullets.Add(new Rocket("H", row, col, bullet_number++, is_show_rocket, is_create_fog, rocket_index, can_blank, is_check_for_collect));
            is_rocket_tool = false;
        }

        /// <summary>
        /// Fires a rocket along the column; a power tool fires one rocket up from the given row,
        /// which for the column cleaner is just under the board.
        /// </summary>
        public void VerticalGemColumnBlast(int row, int col, bool is_tool = false, bool is_show_rocket = false, bool is_check_for_collect = false, int rocket_index = 8, bool is_create_fog = true, bool can_blank = true)
        {
            if (!is_tool)
            {
                _matrix[row, col] = "Blank";
                _is_adjacent_touch[row, col] = true;
            }
            for (int i = 0; i < rows; i++)
            {
                if (_matrix[i, col] != "None" && !IsInMatchedBlocks(i, col))
                    _listOfMatchedBlock.Add(new Block(i, col, "Rocket"));
            }
            is_rocket_tool = is_tool;
            line_Bullets.Add(new Rocket("V", row, col, bullet_number++, is_show_rocket, is_create_fog, rocket_index, can_blank, is_check_for_collect));
            is_rocket_tool = false;
        }

        /// <summary>
        /// The bomb clears every cell within two of it.
        /// </summary>
        public void BombGemDeletion(int row, int col, bool is_check_for_collect = true)
        {
            int index;
            if (is_check_for_collect && _matrix[row, col] == "Move_Bomb_Blast" && ResourcesToCollect("Move_Bomb_Blast", out index))
                _listOfCollect.Add(new Collect(row, col, index, 0, false, false));
            listOfMovingScore.Add(new ShowPoints(CellCentre(row, col), 270));
            BlastArea(row, col, 2, "cross");
        }

        void BlastArea(int row, int col, int radius, string animation)
        {
            _matrix[row, col] = "Blank";
            _is_adjacent_touch[row, col] = true;
            AudioManager.PlaySound(radius > 2 ? "TNTBig" : "TNT");
            _xml_animations.Add(new Xml_Animation(row, col, animation, true, false));
            for (int i = Math.Max(0, row - radius); i <= Math.Min(rows - 1, row + radius); i++)
            {
                for (int j = Math.Max(0, col - radius); j <= Math.Min(cols - 1, col + radius); j++)
                {
                    if ((i != row || j != col) && _matrix[i, j] != "None" && _matrix[i, j] != "Blank")
                        new Block(i, j).DeleteBlockFromList(i, j);
                }
            }
            canSetMoveindexMatrix = true;
        }

        /// <summary>
        /// The disco ball clears every cube of its colour.
        /// </summary>
        public void ColorBlastCode(int row, int col, string colour)
        {
            int index;
            if (ResourcesToCollect("Collect_Color_Blast", out index) == false)
                index = -1;
            AudioManager.PlaySound("all_blast_start");
            _list_of_color_blast.Add(new Color_Blast(row, col, colour));
        }

        #endregion

        #region Combinations

        /// <summary>
        /// Touching specials tapped together fly into the tapped cell and combine: two rockets make
        /// a cross, a rocket and a bomb a big cross, two bombs a big bomb, a disco ball turns its
        /// colour into rockets or bombs, and two disco balls clear the board.
        /// </summary>
        void MergeSpecials(List<Point> group, int row, int col)
        {
            int discos = 0, rockets = 0, bombs = 0;
            string colour = "";
            List<Block> blocks = new List<Block>();
            blocks.Add(new Block(row, col));
            foreach (Point p in group)
            {
                string value = _matrix[p.X, p.Y];
                if (value.StartsWith("Move_Color_Blast_"))
                {
                    discos++;
                    colour = value[value.Length - 1].ToString();
                }
                else if (value == "Move_Bomb_Blast")
                    bombs++;
                else
                    rockets++;
                if (p.X != row || p.Y != col)
                    blocks.Add(new Block(p.X, p.Y));
            }
            string action;
            if (discos >= 2)
                action = "All_Blast";
            else if (discos == 1)
                action = rockets > 0 && bombs > 0 ? "Rotor_Bomb" : (rockets > 0 ? "Rotor" : "Bomb");
            else if (bombs >= 2)
                action = "Big_Bomb_Blast";
            else if (bombs == 1)
                action = "Big_Cross_Blast";
            else
                action = "Move_Cross_Blast";
            _listOfSpecialCreate.Add(new SpecialGemCreation(blocks, row, col, action, true, colour));
        }

        /// <summary>
        /// Called by SpecialGemCreation when the merged specials have reached their cell.
        /// </summary>
        public void Merge_Power_Action(string gemType, int row, int col, string colour)
        {
            switch (gemType)
            {
                case "Move_Cross_Blast":
                case "Big_Cross_Blast":
                case "Big_Bomb_Blast":
                    _list_Of_Merge_Power.Add(new Code_Files.Merge_Power_Action(row, col, gemType));
                    break;
                case "Rotor":
                case "Bomb":
                case "Rotor_Bomb":
                    _list_of_color_blast.Add(new Color_Blast(row, col, colour, gemType));
                    break;
                case "All_Blast":
                    AudioManager.PlaySound("all_blast");
                    _xml_animations.Add(new Xml_Animation(row, col, "citiexi_", true, false));
                    break;
            }
            canSetMoveindexMatrix = true;
        }

        /// <summary>
        /// The blast that ends a merge animation: the big bomb clears three cells around it, the
        /// bomb two.
        /// </summary>
        public void Merge_Power_Action_Start(string action, int row, int col, string colour = "", bool is_check_for_collect = false)
        {
            if (action == "Big_Bomb_Blast")
                BlastArea(row, col, 3, "big_bomb");
            else if (action == "Bomb")
                BombGemDeletion(row, col, is_check_for_collect);
        }

        /// <summary>
        /// Two disco balls together: every piece of the board is hit, one after another.
        /// </summary>
        public void All_Blast_Action()
        {
            int delay = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] != "None" && _matrix[i, j] != "Blank" && !IsInMatchedBlocks(i, j))
                    {
                        _listOfMatchedBlock.Add(new Block(i, j, delay));
                        delay++;
                    }
                }
            }
            is_all_blast = true;
            canSetMoveindexMatrix = true;
        }

        #endregion

        #region Obstacle_Calls

        /// <summary>
        /// The magic hat leaves a random special in its cell.
        /// </summary>
        public void AssignRandomValue(int row, int col)
        {
            string[] specials = { "Move_Horizontal_Blast", "Move_Vertical_Blast", "Move_Bomb_Blast" };
            _matrix[row, col] = specials[ran.Next(0, specials.Length)];
            _bombMovesMatrix[row, col] = -1;
        }

        /// <summary>
        /// Soap blown up sends bubbles onto four cubes of the board.
        /// </summary>
        public void Generate_Bubble(int row, int col)
        {
            List<Point> cubes = new List<Point>();
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    if (CheckSimpleBlock(i, j) && !IsTargetOfShot(i, j))
                        cubes.Add(new Point(i, j));
            for (int k = 0; k < 4 && cubes.Count > 0; k++)
            {
                Point p = cubes[ran.Next(0, cubes.Count)];
                cubes.Remove(p);
                Bubble_Shoot shot = new Bubble_Shoot() { row = p.X, col = p.Y, complete = new OnComplete(), _position = new TweenObject() { Location = CellCentre(row, col), Equation = TweenEquations.easeInBack } };
                Tween.to(shot._position, Vector2Accessor.XY, 0.8f).target(CellCentre(p.X, p.Y).X, CellCentre(p.X, p.Y).Y).ease(TweenEquations.easeNone).start(screenManager.tweenManager).setCallback(shot.complete);
                items_to_shoot.Add(shot);
            }
        }

        bool IsTargetOfShot(int row, int col)
        {
            return items_to_shoot.Exists(s => s.row == row && s.col == col);
        }

        /// <summary>
        /// Shows the praise text of a combination and plays its voice.
        /// </summary>
        public void Initialize_Achievement(int id)
        {
            string[] voices = { "great", "excellent", "perfect", "perfect" };
            int k = Math.Max(0, Math.Min(3, id - 24));
            AudioManager.PlaySound(voices[k]);
            screenManager.tweenManager.killTarget(_achievement_text);
            _achievement_text = new TweenTexture2D(SpriteArray[21 + k], new Vector2(Device_Width / 2, Device_Height / 2), new Vector2(0, 0), 0, Color.White);
            Timeline.createSequence().beginSequence()
                .push(Tween.to(_achievement_text, SpriteAccessor.SCALE_XY, 0.4f).target(1f, 1f).ease(TweenEquations.easeOutBack))
                .push(Tween.to(_achievement_text, SpriteAccessor.SCALE_XY, 0.3f).target(0f, 0f).ease(TweenEquations.easeInBack).Delay(0.6f))
                .end().start(screenManager.tweenManager);
        }

        #endregion

        #region Powers

        /// <summary>
        /// A tap on the bottom bar: a power with a count is selected (or unselected), one with none
        /// does nothing. With the colour changer waiting for a colour, the bar shows the colours.
        /// </summary>
        bool SelectPower()
        {
            if (power_selected == 4 && is_cube_color_change)
            {
                int count = block_indexes.Count;
                int gap = (Device_Width - (count * (61 + 6) - 6)) / 2;
                for (int i = 0; i < count; i++)
                {
                    if (screenManager.checkPoints(Rectangle(gap + i * 67, 672, 61, 66)))
                    {
                        _matrix[color_cube_row, color_cube_col] = "Move_Block" + block_indexes[i];
                        _supernova_particle_effects.Add(new SuperNova_Particle_Effect(_matrix[color_cube_row, color_cube_col], color_cube_row, color_cube_col, false));
                        is_cube_color_change = false;
                        SpendPower();
                        canDetectTouch = true;
                        return true;
                    }
                }
                return false;
            }
            for (int i = 0; i < 5; i++)
            {
                if (screenManager.checkPoints(Rectangle(58 + i * 77, 675, 60, 60)))
                {
                    if (MainPage._power_count[i] > 0)
                    {
                        AudioManager.PlaySound("power_select");
                        power_selected = power_selected == i ? -1 : i;
                        is_cube_color_change = false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the selected power on the tapped cell; no move is spent.
        /// </summary>
        void UsePower(int row, int col)
        {
            string value = _matrix[row, col];
            if (value == "Blank")
                return;
            switch (power_selected)
            {
                case 0:
                    previousRow = row;
                    previousCol = col;
                    canDetectTouch = false;
                    AudioManager.PlaySound("hammer");
                    _listOfSpineAnimations.Add(new SpineAnimation(CellCentre(row, col), "Hammer", "Hammer"));
                    power_selected = -1;
                    return;
                case 1:
                    canDetectTouch = false;
                    HorizontalGemRowBlast(row, 0, true, true, false);
                    break;
                case 2:
                    canDetectTouch = false;
                    VerticalGemColumnBlast(rows, col, true, true, false);
                    break;
                case 3:
                    if (CubeColor(value) == null)
                        return;
                    canDetectTouch = false;
                    _list_of_color_blast.Add(new Color_Blast(Vector2(88 + 3 * 77, 705), row, col, CubeColor(value)));
                    break;
                case 4:
                    if (CubeColor(value) == null || value.Length != "Move_Block1".Length)
                        return;
                    color_cube_row = row;
                    color_cube_col = col;
                    is_cube_color_change = true;
                    return;
            }
            SpendPower();
        }

        void SpendPower()
        {
            MainPage._power_count[power_selected]--;
            MainPage.UpdateDatabaseInfo(power_selected, MainPage._power_count[power_selected], 2, MainPage.TotalCoins);
            power_selected = -1;
        }

        #endregion
    }
}
