using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Panda_Farm_Rescue.Toy_Blast_Mode;
using Shared;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// Playing a level: taps, blasts, falling and refilling, the work done at the end of each move,
    /// the shuffle when no move is left, and winning or losing.
    /// </summary>
    internal sealed partial class GamePlay : GameScreen
    {
        #region Move_State

        /// <summary>
        /// Step of the end-of-move work still to run; 0 when the last move has been settled.
        /// </summary>
        int end_of_move_step = 0;
        bool is_move_settling = false;

        #endregion

        #region Touch

        void TouchDetection()
        {
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType != GestureType.Tap)
                    continue;
                if (_DrawHelp)
                {
                    CloseHelp();
                    continue;
                }
                if (can_skip_level)
                {
                    SkipBonus();
                    continue;
                }
                if (isGoalScreen || isGameSummaryPage)
                    continue;
                if (screenManager.checkPoints(PauseButton()))
                {
                    AudioManager.PlaySound("click");
                    screenManager.setCurrentScreen(MessageBox.Instance, true);
                    return;
                }
                if (!canDetectTouch || moves <= 0)
                    continue;
                if (SelectPower())
                    continue;
                int row, col;
                if (!FindTappedCell(out row, out col))
                    continue;
                if (power_selected != -1)
                {
                    UsePower(row, col);
                }
                else if (IsSpecial(_matrix[row, col]))
                {
                    FireSpecial(row, col);
                }
                else if (CubeColor(_matrix[row, col]) != null)
                {
                    BlastGroup(row, col);
                }
                else if (_matrix[row, col].StartsWith("Move_Cat"))
                {
                    BlastGlassCases(row, col);
                }
            }
        }

        bool FindTappedCell(out int row, out int col)
        {
            row = -1;
            col = -1;
            if (!screenManager.checkPoints(_boardRectangle))
                return false;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] != "None" && screenManager.checkPoints(Rectangle(leftGap + j * imageWidth, upperGap + i * imageHeight, imageWidth, imageHeight)))
                    {
                        row = i;
                        col = j;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The colour digit of a cube that can be matched (plain, crystal or bomb cube), or null.
        /// </summary>
        static string CubeColor(string matrix_value)
        {
            if (matrix_value == null)
                return null;
            if (matrix_value.StartsWith("Move_Block") && char.IsDigit(matrix_value[matrix_value.Length - 1]))
                return matrix_value[matrix_value.Length - 1].ToString();
            return null;
        }

        static bool IsSpecial(string matrix_value)
        {
            return matrix_value == "Move_Horizontal_Blast" || matrix_value == "Move_Vertical_Blast" || matrix_value == "Move_Bomb_Blast" || (matrix_value != null && matrix_value.StartsWith("Move_Color_Blast_"));
        }

        /// <summary>
        /// The cells that share a side with the tapped one and with each other, and pass the test.
        /// </summary>
        List<Point> FindGroup(int row, int col, Func<string, bool> test)
        {
            List<Point> group = new List<Point>();
            bool[,] seen = new bool[rows, cols];
            Stack<Point> open = new Stack<Point>();
            open.Push(new Point(row, col));
            seen[row, col] = true;
            while (open.Count > 0)
            {
                Point p = open.Pop();
                group.Add(p);
                foreach (Point n in Neighbours(p.X, p.Y))
                {
                    if (!seen[n.X, n.Y] && test(_matrix[n.X, n.Y]))
                    {
                        seen[n.X, n.Y] = true;
                        open.Push(n);
                    }
                }
            }
            return group;
        }

        IEnumerable<Point> Neighbours(int row, int col)
        {
            if (row > 0) yield return new Point(row - 1, col);
            if (row < rows - 1) yield return new Point(row + 1, col);
            if (col > 0) yield return new Point(row, col - 1);
            if (col < cols - 1) yield return new Point(row, col + 1);
        }

        /// <summary>
        /// Starts a move: the adjacency marks of the last move (on cells, stackers and statues) are
        /// cleared and one move is spent.
        /// </summary>
        void BeginMove()
        {
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    _is_adjacent_touch[i, j] = false;
            foreach (StackerRing stack in _listOfStack)
                stack._is_adjacent_touch = false;
            foreach (Statue statue in _listOfStatue)
                statue.Reset();
            moves--;
            canDetectTouch = false;
            isIceDeleted = false;
            is_move_settling = true;
            end_of_move_step = 0;
        }

        /// <summary>
        /// A tap on a cube: a group of two or more is blasted, and a group of 5, 7 or 9 and more
        /// turns into a rocket, a bomb or a disco ball on the tapped cell.
        /// </summary>
        void BlastGroup(int row, int col)
        {
            string colour = CubeColor(_matrix[row, col]);
            List<Point> group = FindGroup(row, col, v => CubeColor(v) == colour);
            if (group.Count < 2)
            {
                AudioManager.PlaySound("wrong_piece");
                return;
            }
            BeginMove();
            Element.currentColor = colour;
            _currentColor = colour;
            AudioManager.PlaySound("match");
            listOfMovingScore.Add(new ShowPoints(CellCentre(row, col), group.Count * 20));

            string special = "";
            if (group.Count >= 9)
                special = "Move_Color_Blast_" + colour;
            else if (group.Count >= 7)
                special = "Move_Bomb_Blast";
            else if (group.Count >= 5)
                special = ran.Next(0, 2) == 0 ? "Move_Horizontal_Blast" : "Move_Vertical_Blast";

            ReactAround(group, colour);
            if (special != "")
            {
                List<Block> blocks = BlocksTowards(group, row, col);
                for (int i = 0; i < blocks.Count; i++)
                    ClearBubble(blocks[i].Row, blocks[i].Col);
                AudioManager.PlaySound("create_special");
                _listOfSpecialCreate.Add(new SpecialGemCreation(blocks, row, col, special));
            }
            else
            {
                foreach (Point p in group)
                {
                    new Block(p.X, p.Y).DeleteBlockFromList(p.X, p.Y);
                }
            }
            canSetMoveindexMatrix = true;
        }

        /// <summary>
        /// The cells of a group, the tapped one first, for the pieces that fly into the tapped cell.
        /// </summary>
        List<Block> BlocksTowards(List<Point> group, int row, int col)
        {
            List<Block> blocks = new List<Block>();
            blocks.Add(new Block(row, col));
            foreach (Point p in group)
            {
                if (p.X != row || p.Y != col)
                    blocks.Add(new Block(p.X, p.Y));
            }
            return blocks;
        }

        /// <summary>
        /// A tap on glass cases: two or more touching closed ones join into one cracked case on the
        /// tapped cell, and two or more touching cracked ones into a butterfly that is collected.
        /// </summary>
        void BlastGlassCases(int row, int col)
        {
            string value = _matrix[row, col];
            List<Point> group = FindGroup(row, col, v => v == value);
            if (group.Count < 2)
            {
                AudioManager.PlaySound("wrong_piece");
                return;
            }
            BeginMove();
            _listOfSpecialCreate.Add(new SpecialGemCreation(BlocksTowards(group, row, col), row, col, value == "Move_Cat_Close" ? "Move_Cat_Open" : "Move_Cat"));
            canSetMoveindexMatrix = true;
        }

        void ClearBubble(int row, int col)
        {
            if (_Bubble_matrix[row, col])
            {
                int index;
                if (ResourcesToCollect("Bubble", out index))
                    _listOfCollect.Add(new Collect(row, col, index, 13, "Bubble", _image_mapping_data["Bubble"].scale));
                _supernova_particle_effects.Add(new SuperNova_Particle_Effect("Bubble", row, col, false));
                _Bubble_matrix[row, col] = false;
            }
        }

        /// <summary>
        /// The pieces next to a blasted group react once each through their Element and fixed-item
        /// classes.
        /// </summary>
        void ReactAround(List<Point> group, string colour)
        {
            HashSet<Point> done = new HashSet<Point>(group);
            foreach (Point p in group)
            {
                foreach (Point n in Neighbours(p.X, p.Y))
                {
                    if (done.Contains(n))
                        continue;
                    done.Add(n);
                    if (_is_adjacent_touch[n.X, n.Y] || _matrix[n.X, n.Y] == "None")
                        continue;
                    Element.currentColor = colour;
                    for (int i = 0; i < _list_of_fixed_items.Count; i++)
                    {
                        if (_list_of_fixed_items[i].CheckForAdjacentColor(n.X, n.Y, colour, _matrix[n.X, n.Y]))
                            break;
                    }
                    for (int i = 0; i < _list_of_elements.Count; i++)
                    {
                        if (_is_adjacent_touch[n.X, n.Y])
                            break;
                        _list_of_elements[i].CheckAdjacent(n.X, n.Y, _matrix[n.X, n.Y]);
                    }
                }
            }
        }

        /// <summary>
        /// A tap on a special fires it; touching specials next to it are merged first.
        /// </summary>
        void FireSpecial(int row, int col)
        {
            List<Point> group = FindGroup(row, col, IsSpecial);
            BeginMove();
            if (group.Count > 1)
            {
                MergeSpecials(group, row, col);
                return;
            }
            string value = _matrix[row, col];
            if (value == "Move_Horizontal_Blast")
            {
                HorizontalGemRowBlast(row, col, false, true, true);
            }
            else if (value == "Move_Vertical_Blast")
            {
                VerticalGemColumnBlast(row, col, false, true, true);
            }
            else if (value == "Move_Bomb_Blast")
            {
                BombGemDeletion(row, col);
            }
            else
            {
                ColorBlastCode(row, col, value[value.Length - 1].ToString());
            }
        }

        #endregion

        #region Points_And_Targets

        internal bool ResourcesToCollect(string index, out int _pos)
        {
            _pos = -1;
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                if (index == _list_of_target[i].Index)
                {
                    _pos = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the cell is already in _listOfMatchedBlock.
        /// </summary>
        internal bool IsInMatchedBlocks(int row, int col)
        {
            for (int i = 0; i < _listOfMatchedBlock.Count; i++)
            {
                if (_listOfMatchedBlock[i].Row == row && _listOfMatchedBlock[i].Col == col)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for a plain cube with no bubble, bomb timer or special on it.
        /// </summary>
        internal bool CheckSimpleBlock(int row, int col)
        {
            string value = _matrix[row, col];
            return value != null && value.StartsWith("Move_Block") && value.Length == "Move_Block1".Length && !_Bubble_matrix[row, col] && _bombMovesMatrix[row, col] == -1;
        }

        /// <summary>
        /// True when some cell passes the check, so that a piece picking random cells until one
        /// passes it can find one.
        /// </summary>
        internal static bool AnyCell(Func<int, int, bool> check)
        {
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    if (check(i, j))
                        return true;
            return false;
        }

        bool AllTargetsMet()
        {
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                if (_list_of_target[i].Level_display_count > 0)
                    return false;
            }
            return true;
        }

        #endregion

        #region Tweens

        /// <summary>
        /// Flies an image from current to final after the delay (tenths of a second). Mode 0 also
        /// scales it to its final scale; modes 2 (a special jumping onto the board) and 3 (an
        /// invisible item) move it only.
        /// </summary>
        internal void UpdateTween(TweenTexture2D image, Vector2 final, Vector2 current, float delay, int mode = 0)
        {
            image.setPosition(current.X, current.Y);
            if (mode == 0)
            {
                Timeline.createParallel().beginParallel()
                    .push(Tween.to(image, SpriteAccessor.POS_XY, 0.8f).target(final.X, final.Y).ease(TweenEquations.easeInBack))
                    .push(Tween.to(image, SpriteAccessor.SCALE_XY, 0.8f).target(image._final_scale, image._final_scale).ease(TweenEquations.easeNone))
                    .end().Delay(delay / 10f).start(screenManager.tweenManager);
            }
            else
            {
                Tween.to(image, SpriteAccessor.POS_XY, mode == 2 ? 0.4f : 0.8f).target(final.X, final.Y).ease(TweenEquations.easeNone).Delay(delay / 10f).start(screenManager.tweenManager);
            }
        }

        internal void UpdateTween(TweenTexture2D image, int tweenType, float seconds, Vector2 target, TweenEquation equation)
        {
            Tween.to(image, tweenType, seconds).target(target.X, target.Y).ease(equation).start(screenManager.tweenManager);
        }

        internal void UpdateTween(TweenObject tween_object, int tweenType, float seconds, Vector2 target)
        {
            Tween.to(tween_object, tweenType, seconds).target(target.X, target.Y).ease(tween_object.Equation).start(screenManager.tweenManager);
        }

        #endregion

        #region Falling_And_Refilling

        /// <summary>
        /// Starts the falling once the blasts of a move have finished, and not while the shuffle
        /// has the cubes on their way (a rotor or stacker can finish then).
        /// </summary>
        void MovementOfGems(GameTime gameTime)
        {
            if (canSetMoveindexMatrix && !IsBlastRunning() && !noMoreMatch)
            {
                canSetMoveindexMatrix = false;
                ReArrangeMatrix(gameTime);
            }
        }

        bool IsBlastRunning()
        {
            return _listOfMatchedBlock.Count > 0 || _listOfSpecialCreate.Count > 0 || _list_of_color_blast.Count > 0 || _list_Of_Merge_Power.Count > 0
                || _list_of_new_created_blocks.Count > 0 || _listofSwapObjects.Count > 0;
        }

        /// <summary>
        /// Pieces fall into the empty cells below them, stopped by fixed pieces and passing over
        /// holes; cells open to the top are refilled from the level's pool. When nothing has to
        /// move, the move's end-of-move work runs.
        /// </summary>
        void ReArrangeMatrix(GameTime gameTime)
        {
            if (_list_of_new_created_blocks.Count > 0)
                return;
            CollectToysAtBorder();
            if (teddy_animations.Count > 0 || StartTeddies())
                return;
            for (int j = 0; j < cols; j++)
            {
                bool[] reserved = new bool[rows];
                for (int r = rows - 1; r >= 0; r--)
                {
                    if (_matrix[r, j] != "Blank" || reserved[r])
                        continue;
                    int k = r - 1;
                    bool blocked = false;
                    for (; k >= 0; k--)
                    {
                        string value = _matrix[k, j];
                        if (value == "None" || value == "Blank")
                            continue;
                        if (value[0] != 'M' || _Bubble_matrix[k, j])
                            blocked = true;
                        break;
                    }
                    if (blocked)
                        continue;
                    if (k >= 0)
                    {
                        _list_of_new_created_blocks.Add(new NewBlock(k, j, r - k, true));
                        _matrix[k, j] = "Blank";
                    }
                    else
                    {
                        _list_of_new_created_blocks.Add(new NewBlock(r, j, 0, false));
                    }
                    reserved[r] = true;
                }
            }
            if (_list_of_new_created_blocks.Count == 0)
            {
                ReArrangeMentDone_Settle();
            }
        }

        /// <summary>
        /// A toy that has reached the ground under it is collected.
        /// </summary>
        void CollectToysAtBorder()
        {
            for (int i = 0; i < treasureBorder.Count; i++)
            {
                Point p = treasureBorder[i];
                if (p.X < 0 || p.Y < 0)
                    continue;
                string value = _matrix[p.X, p.Y];
                if (value.StartsWith("Move_Toy") || value == "Move_Ginger")
                {
                    int index;
                    if (ResourcesToCollect(value, out index))
                        _listOfCollect.Add(new Collect(p.X, p.Y, index, 0, false, false));
                    AudioManager.PlaySound("pet_collect");
                    _supernova_particle_effects.Add(new SuperNova_Particle_Effect(value, p.X, p.Y, false));
                    _matrix[p.X, p.Y] = "Blank";
                    _is_toy_matrix[p.X, p.Y] = false;
                    pet_rescued_count++;
                    counter_for_generate_toys = max_counter_for_toys;
                }
            }
        }

        /// <summary>
        /// A teddy right above a teddy box goes into it: both leave the board, and the box is
        /// collected when the animation ends and lets the pieces fall again.
        /// </summary>
        bool StartTeddies()
        {
            for (int i = 0; i + 1 < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] == "Move_Teddy" && _matrix[i + 1, j] == "Move_Teddy_Box")
                    {
                        _matrix[i, j] = _matrix[i + 1, j] = "Blank";
                        teddy_animations.Add(new Teddy_Animation(i, j));
                    }
                }
            }
            return teddy_animations.Count > 0;
        }

        void ReArrangeMentDone_Settle()
        {
            if (is_move_settling)
            {
                is_move_settling = false;
                end_of_move_step = 1;
                Rearrange_finish();
            }
            else if (end_of_move_step == 0 && !noMoreMatch && !isRearrangementDone && !movesBonus)
            {
                canDetectTouch = true;
                is_Match_Available();
            }
        }

        /// <summary>
        /// Runs the next piece of end-of-move work: the fixed pieces' work, the web spreading, the
        /// crabs' swaps, the crystal cubes' new colours and the bomb cubes' countdown. Each piece
        /// of work calls this again when its animation is over; when none is left, the board is
        /// handed back to the player.
        /// </summary>
        public void Rearrange_finish()
        {
            if (end_of_move_step == 0)
            {
                return;
            }
            if (end_of_move_step == 1)
            {
                end_of_move_step = 2;
                if (StartFixedItemsWork())
                    return;
            }
            if (end_of_move_step == 2)
            {
                end_of_move_step = 3;
                if (SpreadWeb())
                    return;
            }
            if (end_of_move_step == 3)
            {
                end_of_move_step = 4;
                if (MoveCrabs())
                    return;
            }
            if (end_of_move_step == 4)
            {
                end_of_move_step = 5;
                if (ChangeCrystalColours())
                    return;
            }
            if (end_of_move_step == 5)
            {
                end_of_move_step = 0;
                if (CountDownBombs())
                    return;
                // The cells that the work emptied are refilled, and then the board is handed back.
                canSetMoveindexMatrix = true;
            }
        }

        bool StartFixedItemsWork()
        {
            if (_listOfMatrixUpdation.Count == 0)
                return false;
            List<MatrixUpdateObjects> works = new List<MatrixUpdateObjects>(_listOfMatrixUpdation);
            foreach (MatrixUpdateObjects work in works)
            {
                FixedGrid item = _list_of_fixed_items.Find(f => f.Row == work.row && f.Col == work.col);
                if (item is Canon)
                    ((Canon)item).Nut_Code();
                else if (item is Egg_Carton)
                    ((Egg_Carton)item).Egg_Code();
                else if (item is LaunchPad)
                    ((LaunchPad)item).Rocket_Toy_Creation();
                else if (item is Washer)
                    ((Washer)item).Bubble_Code();
                else
                    _listOfMatrixUpdation.Remove(work);
            }
            return _listOfMatrixUpdation.Count > 0;
        }

        /// <summary>
        /// When no web was cleared by the move, the web grows onto a cube next to it.
        /// </summary>
        bool SpreadWeb()
        {
            if (isIceDeleted || _listOfIce.Count == 0)
                return false;
            List<Point> free = new List<Point>();
            foreach (Point web in _listOfIce)
            {
                foreach (Point n in Neighbours(web.X, web.Y))
                {
                    if (CheckSimpleBlock(n.X, n.Y) && !free.Contains(n))
                        free.Add(n);
                }
            }
            if (free.Count == 0)
                return false;
            Point grow = free[ran.Next(0, free.Count)];
            _listOfIce.Add(grow);
            index_to_update = "Fixed_Ice";
            AddToElementList("Fixed_Ice");
            _ice_create = new Xml_Animation(0, 0, "ice_create", true, false);
            isCreateIce = true;
            AudioManager.PlaySound("3_webCreated");
            return true;
        }

        /// <summary>
        /// Every crab swaps with a cube next to it.
        /// </summary>
        bool MoveCrabs()
        {
            string[] directions = { "U", "D", "L", "R" };
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] != "Move_Crab")
                        continue;
                    List<string> possible = new List<string>();
                    foreach (string d in directions)
                    {
                        int r = i + (d == "D" ? 1 : d == "U" ? -1 : 0);
                        int c = j + (d == "R" ? 1 : d == "L" ? -1 : 0);
                        if (r >= 0 && r < rows && c >= 0 && c < cols && CheckSimpleBlock(r, c))
                            possible.Add(d);
                    }
                    if (possible.Count > 0)
                        _listofSwapObjects.Add(new SwapObjects(i, j, true, possible[ran.Next(0, possible.Count)]));
                }
            }
            return _listofSwapObjects.Count > 0;
        }

        /// <summary>
        /// Crystal cubes take a new colour after every move.
        /// </summary>
        bool ChangeCrystalColours()
        {
            bool found = false;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j].StartsWith("Move_Block_Crystal") && _crystal_indexes.Count > 1)
                    {
                        string colour = _matrix[i, j][_matrix[i, j].Length - 1].ToString();
                        int next;
                        do
                        {
                            next = _crystal_indexes[ran.Next(0, _crystal_indexes.Count)];
                        } while (next.ToString() == colour);
                        _crystal_animation[i, j] = "Move_Block_Crystal" + next;
                        found = true;
                    }
                }
            }
            if (!found)
                return false;
            AudioManager.PlaySound("crystal");
            isCrystalChange = true;
            screenManager.tweenManager.killTarget(_tweenObject);
            _tweenObject.Location = new Vector2(0, 0);
            Tween.to(_tweenObject, Vector2Accessor.X, 0.5f).target(1f).ease(TweenEquations.easeNone).start(screenManager.tweenManager);
            return true;
        }

        /// <summary>
        /// Bomb cubes count one move down; one reaching zero explodes and the level is lost.
        /// </summary>
        bool CountDownBombs()
        {
            // A move that meets every goal wins the level, so no bomb counts down after it.
            if (_list_of_target.TrueForAll(t => t.Target_count <= 0))
                return false;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_bombMovesMatrix[i, j] > 0 && _matrix[i, j].Contains("_Bmb"))
                    {
                        _bombMovesMatrix[i, j]--;
                        if (_bombMovesMatrix[i, j] == 0)
                        {
                            int colour = Convert.ToInt32(_matrix[i, j][_matrix[i, j].Length - 1].ToString());
                            _list_Of_Merge_Power.Add(new Code_Files.Merge_Power_Action(i, j, "move_bomb_explode", "Timer_" + _image_mapping_data[_matrix[i, j]].image_name, colour));
                            canDetectTouch = false;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #region No_More_Match

        /// <summary>
        /// True when a group of two cubes or a special is on the board; otherwise the cubes are
        /// shuffled into places where a match exists.
        /// </summary>
        internal bool is_Match_Available()
        {
            if (HasMatch())
                return true;
            List<Point> cells = new List<Point>();
            List<string> values = new List<string>();
            List<int> bombs = new List<int>();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (CubeColor(_matrix[i, j]) != null && !_Bubble_matrix[i, j])
                    {
                        cells.Add(new Point(i, j));
                        values.Add(_matrix[i, j]);
                        bombs.Add(_bombMovesMatrix[i, j]);
                    }
                }
            }
            if (cells.Count < 2)
                return false;
            int[] order = new int[cells.Count];
            for (int tries = 0; tries < 100; tries++)
            {
                for (int i = 0; i < order.Length; i++)
                    order[i] = i;
                for (int i = order.Length - 1; i > 0; i--)
                {
                    int k = ran.Next(0, i + 1);
                    int t = order[i]; order[i] = order[k]; order[k] = t;
                }
                for (int i = 0; i < cells.Count; i++)
                    _matrix[cells[i].X, cells[i].Y] = values[order[i]];
                if (HasMatch())
                    break;
            }
            for (int i = 0; i < cells.Count; i++)
                _matrix[cells[i].X, cells[i].Y] = values[i];
            if (!ShuffleHasMatch(cells, values, order))
                ForcePair(cells, values, order);

            noMoreMatch = true;
            noMoreMatchText = true;
            canDetectTouch = false;
            AudioManager.PlaySound("shuffle");
            for (int i = 0; i < cells.Count; i++)
            {
                Point from = cells[order[i]];
                _list_of_swap_elements.Add(new NoMoreMatchSwap(values[order[i]], bombs[order[i]], CellCentre(from.X, from.Y), cells[i].X, cells[i].Y));
                _matrix[cells[i].X, cells[i].Y] = "Blank";
            }
            return false;
        }

        bool ShuffleHasMatch(List<Point> cells, List<string> values, int[] order)
        {
            string[] saved = new string[cells.Count];
            for (int i = 0; i < cells.Count; i++)
            {
                saved[i] = _matrix[cells[i].X, cells[i].Y];
                _matrix[cells[i].X, cells[i].Y] = values[order[i]];
            }
            bool result = HasMatch();
            for (int i = 0; i < cells.Count; i++)
                _matrix[cells[i].X, cells[i].Y] = saved[i];
            return result;
        }

        /// <summary>
        /// Puts two cubes of one colour on two neighbouring cube cells.
        /// </summary>
        void ForcePair(List<Point> cells, List<string> values, int[] order)
        {
            for (int a = 0; a < cells.Count; a++)
            {
                for (int b = 0; b < cells.Count; b++)
                {
                    if (a == b || Math.Abs(cells[a].X - cells[b].X) + Math.Abs(cells[a].Y - cells[b].Y) != 1)
                        continue;
                    for (int x = 0; x < values.Count; x++)
                    {
                        for (int y = 0; y < values.Count; y++)
                        {
                            if (x != y && CubeColor(values[x]) == CubeColor(values[y]))
                            {
                                int ia = Array.IndexOf(order, x), ib = Array.IndexOf(order, y);
                                int t = order[a]; order[a] = order[ia]; order[ia] = t;
                                ib = Array.IndexOf(order, y);
                                t = order[b]; order[b] = order[ib]; order[ib] = t;
                                return;
                            }
                        }
                    }
                }
            }
        }

        bool HasMatch()
        {
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (IsSpecial(_matrix[i, j]))
                        return true;
                    string colour = CubeColor(_matrix[i, j]);
                    if (colour == null)
                        continue;
                    if ((i + 1 < rows && CubeColor(_matrix[i + 1, j]) == colour) || (j + 1 < cols && CubeColor(_matrix[i, j + 1]) == colour))
                        return true;
                }
            }
            return false;
        }

        #endregion

        #region Win_And_Lose

        /// <summary>
        /// Checks the end of the level once the board is still: every target met wins, no move left
        /// offers five more moves, and a declined offer loses.
        /// </summary>
        void GameStatus()
        {
            if (isGameSummaryPage || isGoalScreen || _DrawHelp || movesBonus || _listOfCollect.Count > 0)
                return;
            if (canGoFurther && moves <= 0)
            {
                LevelLost();
            }
            else if (!canDetectTouch)
            {
                return;
            }
            else if (AllTargetsMet())
            {
                movesBonus = true;
                canDetectTouch = false;
                AudioManager.PlaySound("win");
                if (moves > 0)
                {
                    showMovesBonusText = true;
                    _bonus_time.Initialize(true);
                }
                else
                {
                    isRearrangementDone = true;
                }
            }
            else if (moves <= 0)
            {
                canDetectTouch = false;
                screenManager.setCurrentScreen(BuyScreen.Instance, true);
            }
        }

        /// <summary>
        /// The victory animation is over: every move left jumps onto a cube as a special.
        /// </summary>
        internal void WinText()
        {
            showMovesBonusText = false;
            show_you_win_text = false;
            List<Point> cubes = new List<Point>();
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    if (CheckSimpleBlock(i, j))
                        cubes.Add(new Point(i, j));
            int count = Math.Min(moves, cubes.Count);
            for (int k = 0; k < count; k++)
            {
                Point p = cubes[ran.Next(0, cubes.Count)];
                cubes.Remove(p);
                string special = ran.Next(0, 3) == 0 ? "Move_Bomb_Blast" : (ran.Next(0, 2) == 0 ? "Move_Horizontal_Blast" : "Move_Vertical_Blast");
                _listOfJumping.Add(new JumpingMatrixObjects(p.X, p.Y, special, 1 + k * 5));
            }
            can_skip_level = true;
            if (count == 0)
                isRearrangementDone = true;
        }

        /// <summary>
        /// After the moves bonus, the specials on the board fire one by one; the level is won when
        /// none is left and the board is still.
        /// </summary>
        void ReArrangeMentDone()
        {
            if (!isRearrangementDone || !movesBonus || isGameSummaryPage)
                return;
            if (IsBlastRunning() || canSetMoveindexMatrix || _listOfJumping.Count > 0 || end_of_move_step != 0 || is_move_settling)
                return;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (IsSpecial(_matrix[i, j]))
                    {
                        is_move_settling = true;
                        string value = _matrix[i, j];
                        if (value == "Move_Horizontal_Blast")
                            HorizontalGemRowBlast(i, j, false, true, true);
                        else if (value == "Move_Vertical_Blast")
                            VerticalGemColumnBlast(i, j, false, true, true);
                        else if (value == "Move_Bomb_Blast")
                            BombGemDeletion(i, j);
                        else
                            ColorBlastCode(i, j, value[value.Length - 1].ToString());
                        return;
                    }
                }
            }
            LevelWon();
        }

        void SkipBonus()
        {
            can_skip_level = false;
            for (int i = 0; i < _listOfJumping.Count; i++)
                listOfMovingScore.Add(new ShowPoints(CellCentre(_listOfJumping[i].row, _listOfJumping[i].col), 1250));
            _listOfJumping.Clear();
            listOfMovingScore.Add(new ShowPoints(new Vector2(Device_Width / 2, Device_Height / 2), moves * 1250));
            moves = 0;
            LevelWon();
        }

        /// <summary>
        /// Saves the stars and score, unlocks the next level and shows the summary of a win.
        /// </summary>
        void LevelWon()
        {
            can_skip_level = false;
            isRearrangementDone = false;
            bar_length = targetScore > 0 ? Math.Min(1f, (float)levelScore / targetScore) * bar_total_width : 0;
            levelStar = 0;
            for (int i = 0; i < _intersect_xy.Length; i++)
            {
                if (bar_start_x + bar_length >= _intersect_xy[i])
                    levelStar = i + 1;
            }
            levelStar = Math.Max(1, levelStar);
            starCount = levelStar;
            MainPage.storeCoinForLevel();
            GameSummary.coin_given = levelStar * 10;
            MainPage.TotalCoins += GameSummary.coin_given;
            if (levelNumber >= MainPage.LevelNumber && levelNumber < valid_levels.Length)
            {
                MainPage.LevelNumber = levelNumber + 1;
            }
            MainPage.storeLevelAndTotalScore(1);
            MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
            GameSummary.isLevelComplete = true;
            isGameSummaryPage = true;
            screenManager.setCurrentScreen(GameSummary.Instance, true);
        }

        void LevelLost()
        {
            AudioManager.PlaySound("failed");
            canDetectTouch = false;
            GameSummary.isLevelComplete = false;
            isGameSummaryPage = true;
            screenManager.setCurrentScreen(GameSummary.Instance, true);
        }

        /// <summary>
        /// A bomb cube reached zero: the level is lost.
        /// </summary>
        internal void FailedGame()
        {
            end_of_move_step = 0;
            moves = 0;
            canGoFurther = true;
            LevelLost();
        }

        #endregion
    }
}
