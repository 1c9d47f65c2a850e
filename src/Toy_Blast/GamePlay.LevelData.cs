/*
 * Loads a level's layout and turns it into the named grid the rest of GamePlay plays on. ReadLevel
 * and ReadBorder parse text assets line by line. In each line '~' separates the level number from
 * its rows or border entries, ',' separates cells and '#' separates border entries.
 * Create_String_Matrix translates each numeric code in virtualMatrix into a cell name in _matrix,
 * registers the per-cell side lists and flags, overwrites virtualMatrix with 98 and queues toys
 * for spawning. CalculateTargetCounting, Add_Random_Indexes and Addindex_to_list work on the
 * shared target list, random index list and _matrix to decide what still has to appear during
 * play.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MonoGame.Extended;
using MonoGame.Extended.Particles;
using MonoGame.Extended.Particles.Modifiers;
using Panda_Farm_Rescue;
using Panda_Farm_Rescue.Toy_Blast_Mode.Fixed_Items;
using Shared;
using Android.Content.Res;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using SQLite;

namespace Toy_Blast
{
    /// <summary>
    /// This screen is the main gameplay screen of the game it contains everything
    /// related to toy crush.
    /// </summary>
    sealed partial class GamePlay : GameScreen
    {
        /// <summary>
        /// For each level target that belongs to a collectible family, records through
        /// AddtoDictionary how many more pieces of that family must still come in; targets with any
        /// other Index get no entry. The stored key differs from the target name for several
        /// families: "Fixed_Gum" is stored as "Move_Gum", "Chicken" as "Move_Easter_Egg", "Pearl"
        /// as "Move_Pumpkin_One", "Move_Ufo_Two" as "Move_Ufo_One", "Jar" as "Move_Jar1" and
        /// "ButterFly" as "Move_Fly_Lock1".
        /// </summary>
        void CalculateTargetCounting()
        {
            #region  for_other_blocks

            // Counts come from _matrix as it is at call time, so the grid must already hold cell
            // names, as Create_String_Matrix leaves it, for pieces on the board to be subtracted.
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                // For beach targets the target's own Index, "Move_Beach", is the key, and both
                // moving and fixed beach cells count against it.
                if (_list_of_target[i].Index == "Move_Beach")
                    AddtoDictionary(_list_of_target[i].Target_count, _list_of_target[i].Index, "Move_Beach", "Move_Beach", "Fixed_Beach");

                else if (_list_of_target[i].Index == "Fixed_Gum")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Gum", "Move_Gum");

                else if (_list_of_target[i].Index == "Chicken")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Easter_Egg", "Move_Easter_Egg", "Fixed_Easter_Egg");

                else if (_list_of_target[i].Index == "Jar")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Jar1", "Move_Jar1", "Move_Jar2", "Move_Jar3", "Move_Jar4", "Move_Jar5", "Move_Jar6");

                else if (_list_of_target[i].Index == "Pearl")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Pumpkin_One", "Move_Pumpkin_One");

                else if (_list_of_target[i].Index == "Move_Pig_Bank")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Pig_Bank", "Move_Pig_Bank", "Fixed_Pig_Bank", "Move_Thief_Pig", "Fixed_Thief_Pig");

                else if (_list_of_target[i].Index == "Move_Ufo_Two")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Ufo_One", "Move_Ufo_One");

                else if (_list_of_target[i].Index == "Move_Toy_Two")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Toy_Two", "Move_Toy_Two");

                else if (_list_of_target[i].Index == "ButterFly")
                    AddtoDictionary(_list_of_target[i].Target_count, "Move_Fly_Lock1", "Move_Fly_Lock1", "Move_Fly_Lock2", "Move_Fly_Lock3", "Move_Fly_Lock4", "Move_Fly_Lock5", "Move_Fly_Lock6");
            }

            #endregion
        }

    /// <summary>
    /// The first name after the count is the dictionary key and the rest are the cell names to look
    /// for. The stored value is the target count minus the matching cells already on the board.
    /// Example: a count of 20 with keys for "Move_Jar1" to "Move_Jar6" and five jar cells of any
    /// colour on the grid stores 15 under "Move_Jar1".
    /// </summary>
    private void AddtoDictionary(int total_target_count, params string[] indeces)
        {
            // Every caller repeats the key in the check list, which is what makes cells of the
            // key's own name count; repeats in check_index change nothing because only Contains is
            // used.
            string target_index = indeces[0];
            List<string> check_index = new List<string>();
            for (int i = 1; i < indeces.Length; i++)
            {
                check_index.Add(indeces[i]);
            }
            int counter = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (check_index.Contains(_matrix[i, j]))
                        counter++;
                }
            }
            // With no matching cell the full target is kept. The result goes below zero when the
            // board already holds more pieces than the target asks for: a target of 3 with 5
            // pieces on the board stores -2.
            int _curr_count = 0;
            if (counter != 0)
                _curr_count = total_target_count - counter;
            else
                _curr_count = total_target_count;
            // The piggy-bank family also counts thief pigs. When thief pigs are in the random
            // spawn list and piggy banks are not, the remainder is stored under "Move_Thief_Pig";
            // in every other case it goes under the key passed in.
            if (target_index == "Move_Pig_Bank" && _random_indexes.Contains("Move_Thief_Pig"))
            {
                if (_random_indexes.Contains("Move_Thief_Pig") && !_random_indexes.Contains("Move_Pig_Bank"))
                {
                    _remaining_new_resource_count.Add("Move_Thief_Pig", _curr_count);

                }
                else
                    _remaining_new_resource_count.Add(target_index, _curr_count);
            }
            else
                _remaining_new_resource_count.Add(target_index, _curr_count);
        }
        /// <summary>
        /// Loads levels 1066 to 1185 one at a time through LevelMatrix.Instance.Level and flattens
        /// virtualMatrix, read with rows and cols as they stand after each Level call, into the
        /// text form of a Levels.txt row without the leading level number.
        /// </summary>
        void Print_Levels()
        {
            #region print Simple Version

            // below will print level in 
            for (int oneLevelNumber = 1066; oneLevelNumber <= 1185; oneLevelNumber++)
            {

                specific_colmun_element.Clear();
                LevelMatrix.Instance.Level(oneLevelNumber, ReadLevel(1));

                // Line restarts for each level. Cells are joined with ',' and rows with '~', with
                // no separator after the last cell or row: a 2×3 grid holding 1,2,3 and 4,5,6
                // becomes "1,2,3~4,5,6".
                string line = "";
                for (int i = 0; i < rows; i++)
                {
                    #region   Print Matrix 

                    for (int j = 0; j < cols; j++) // if it is single row & cols
                    {
                        if (j == cols - 1)
                            line += virtualMatrix[i, j];
                        else
                            line += virtualMatrix[i, j] + ",";
                    }
                    if (i != rows - 1)
                    {
                        line = line + '~';
                    }

                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Reads Border.txt from the app assets and applies the entries of the first line whose
        /// leading number equals levelNumber. A line looks like "5~0,2,X#1,4,Y": the part before
        /// '~' is the level, and each '#'-separated entry goes to AssignBorder. Reading stops at
        /// the first blank line or end of file, so a level listed after a blank line is never
        /// found. With no match, borderMatrix_above keeps whatever it already held.
        /// </summary>
        private void ReadBorder(int levelNumber)
        {
            string line1 = "";
            // Activity1._instance is cast to an Android Context to reach its asset manager. Both
            // the stream and the reader are disposed when the method leaves, the early returns
            // included.
            using (System.IO.Stream s = ((Android.Content.Context)Activity1._instance).Assets.Open("Border.txt"))
            using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                while ((line1 = sr.ReadLine()) != "")
                {
                    // ReadLine gives null at end of file, which the loop condition lets through,
                    // so it is caught here before Split.
                    if (line1 == null)
                    {
                        return;
                    }
                    if (line1 == "")
                        return;

                    // Only targets[0] and targets[1] are used; anything after a second '~' is
                    // ignored.
                    string[] targets = line1.Split('~');

                    // Convert.ToInt32 throws FormatException when the first field is not a whole
                    // number, so every line read before the match must start with one.
                    if (System.Convert.ToInt32(targets[0]) == levelNumber)
                    {

                        // Empty entries, such as the one a trailing '#' leaves, are skipped.
                        string[] values = targets[1].Split('#');
                        for (int i = 0; i < values.Length; i++)
                        {
                            if (values[i] != "")
                            {
                                AssignBorder(values[i]);
                            }
                        }
                        // Stops at the first matching line, so a later line with the same level
                        // number is never applied.
                        break;
                    }
                }
        }
        /// <summary>
        /// Returns the grid of numeric cell codes for levelNumber from Levels.txt, laid out as
        /// "number~row~row..." with comma-separated codes in each row. When no line before the
        /// first blank line or end of file has that number, it returns a 1×1 grid holding 0.
        /// </summary>
        public int[,] ReadLevel(int levelNumber)
        {
            string line = "";
            {
                using (System.IO.Stream s = ((Android.Content.Context)Activity1._instance).Assets.Open("Levels.txt"))
                using (System.IO.StreamReader sr = new System.IO.StreamReader(s))
                    while ((line = sr.ReadLine()) != "")
                    {
                        // null means end of file and "" a blank line; either ends the search and
                        // falls through to the 1×1 result.
                        if (line == null)
                        { break; }
                            if (line == "")
                            { break; }

                        string[] targets = line.Split('~');

                        if (System.Convert.ToInt32(targets[0]) == levelNumber)
                        {

                            // Height is the number of '~' segments after the level number, and
                            // width is the cell count of the first row: "3~1,2,98~4,5,6" gives a
                            // 2×3 grid. A later row with more cells than the first throws
                            // IndexOutOfRangeException, and one with fewer leaves its remaining
                            // cells at 0.
                            int[,] matrix_virtual = new int[targets.Length - 1, targets[1].Split(',').Length];

                            for (int i = 1; i < targets.Length; i++)
                            {
                                // An empty segment, e.g. from a trailing '~', still counts toward
                                // the height, but its row stays all zeros.
                                if (targets[i] != "")
                                {
                                    string[] values = targets[i].Split(',');

                                    for (int j = 0; j < values.Length; j++)
                                    {
                                        matrix_virtual[i - 1, j] = System.Convert.ToInt32(values[j]);
                                    }
                                }
                            }
                            return matrix_virtual;
                        }
                    }
            }
            return new int[1, 1];
        }



        /// <summary>
        /// Takes one border entry "row,col,value" and stores value, as a string, at [row, col] of
        /// borderMatrix_above; "1,4,Y" sets borderMatrix_above[1, 4] to "Y". Fields after the third
        /// are ignored, and an index outside the matrix throws IndexOutOfRangeException.
        /// </summary>
        void AssignBorder(string v)
        {
            string[] vs = v.Split(',');
            borderMatrix_above[Convert.ToInt32(vs[0]), Convert.ToInt32(vs[1])] = vs[2];
        }
        //end read Level

        #region Generate Matrix values on random values .......!

        /// <summary>
        /// places the given matrix value on a random simple block of the grid; with none, nothing is placed
        /// </summary>
        /// 
        public void Generate_Matrix_Values_On_Random_Block(string matrix_value)
        {
            // Works only while _generated_ball is below 1 and AnyCell(CheckSimpleBlock) finds a
            // candidate. One call therefore places at most one value when _generated_ball starts
            // at 0, and once it reaches 1 later calls return at once.
            if (_generated_ball < 1 && AnyCell(CheckSimpleBlock))
            {
                int row = ran.Next(0, rows);
                int col = ran.Next(0, cols);
                if (CheckSimpleBlock(row, col))
                {
                    // A colour blast keeps the colour of the block it replaces by copying that
                    // cell's last character: a cell holding "Move_Block3" becomes
                    // "Move_Color_Blast_3".
                    if (matrix_value == "Move_Color_Blast")
                    {
                        _matrix[row, col] = "Move_Color_Blast_" + _matrix[row, col][_matrix[row, col].Length - 1];
                        // The cell's _bombMovesMatrix entry is overwritten with -1, replacing any
                        // value set from _bombMovesCount for a bomb block.
                        _bombMovesMatrix[row, col] = -1;
                    }
                    else
                    {
                        _matrix[row, col] = matrix_value;
                        _bombMovesMatrix[row, col] = -1;
                    }
                    _generated_ball++;
                }
                // Recurses after every pick, hit or miss. A miss tries another random cell one
                // stack level deeper. After a hit, the next call sees _generated_ball at 1 and
                // stops.
                Generate_Matrix_Values_On_Random_Block(matrix_value);
            }

        }

        #endregion

        #region Helping_Methods
        public void InitializeForLevelPage()
        {
            // initialize everything once before new game..............!
            _list_of_target.Clear();
        }

        /// <summary>
        /// Gathers the block colours 1 to 6 that can appear in the level into block_indexes. They
        /// come from Move_Block entries of _random_indexes and from values 1 to 6 in
        /// _initial_indexes.
        /// </summary>
        private void Add_Random_Indexes()
        {
            #region matrix value adjust


            for (int i = 0; i < _list_of_target.Count; i++)
            {
                if (_list_of_target[i].Index == "Move_Block1" ||
                   _list_of_target[i].Index == "Move_Block2" ||
                   _list_of_target[i].Index == "Move_Block3" ||
                   _list_of_target[i].Index == "Move_Block4" ||
                   _list_of_target[i].Index == "Move_Block5" ||
                   _list_of_target[i].Index == "Move_Block6")
                {
                    if (_random_indexes.Contains(_list_of_target[i].Index))
                    {
                        _random_indexes.Add(_list_of_target[i].Index);
                    }
                }

            }

            // Every entry of _random_indexes is passed to AddToElementList, block or not; only
            // Move_Block1 to Move_Block6 also add a colour.
            for (int i = 0; i < _random_indexes.Count; i++)
            {
                if (_random_indexes[i] == "Move_Block1" ||
                    _random_indexes[i] == "Move_Block2" ||
                    _random_indexes[i] == "Move_Block3" ||
                    _random_indexes[i] == "Move_Block4" ||
                    _random_indexes[i] == "Move_Block5" ||
                    _random_indexes[i] == "Move_Block6")
                {
                    // The colour is the name's last character, so "Move_Block4" gives 4; the
                    // Contains check keeps block_indexes free of repeats.
                    int block_index = Convert.ToInt32(_random_indexes[i][_random_indexes[i].Length - 1] + "");
                    if (!block_indexes.Contains(block_index))
                        block_indexes.Add(block_index);
                }
                AddToElementList(_random_indexes[i]);
            }

            // Values outside 1 to 6 in _initial_indexes are ignored here.
            for (int i = 0; i < _initial_indexes.Count; i++)
            {
                if (_initial_indexes[i] >= 1 && _initial_indexes[i] <= 6)
                {
                    int block_index = _initial_indexes[i];
                    if (!block_indexes.Contains(block_index))
                        block_indexes.Add(block_index);
                }
            }

            #region take only initial indoexes
            // _crystal_indexes is filled from block_indexes only while it is empty, so the first
            // call fixes it and later calls leave it unchanged, even if block_indexes has grown
            // since.
            if (_crystal_indexes.Count == 0)
            {
                for (int i = 0; i < block_indexes.Count; i++)
                {
                    _crystal_indexes.Add(block_indexes[i]);
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Turns numeric codes into spawn names in _random_indexes: 1 to 6 become "Move_Block1" to
        /// "Move_Block6" and 7 becomes "Move_Beach". Other values are skipped, and repeats are
        /// added again. Addindex_to_list(2, 5, 7) appends "Move_Block2", "Move_Block5" and
        /// "Move_Beach".
        /// </summary>
        public void Addindex_to_list(params int[] list)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] >= 1 && list[i] <= 6)
                    _random_indexes.Add("Move_Block" + list[i]);
                else if (list[i] == 7)
                    _random_indexes.Add("Move_Beach");

            }
        }


        /// <summary>
        /// Converts the numeric grid virtualMatrix into the named grid _matrix and builds the
        /// per-level side data from it: ice, rotor, bowling, stack and statue lists, fixed items,
        /// bubble flags, bomb counters, toy flags with borders, and the toys still to spawn. Every
        /// virtualMatrix cell is overwritten with 98, so a second run without reloading the codes
        /// turns every cell into "Blank".
        /// </summary>
        private void Create_String_Matrix()
        {
            // Maps level-file codes to cell names. Several codes share a name (the Fixed_Bowling,
            // Fixed_Ring, Fixed_Stack and Fixed_Rockets groups), so the loop below checks the raw
            // code where the name cannot tell them apart. Bubbled variants have codes of their
            // own, such as 81 "Move_Jar1" beside 810 "Move_Jar_Bubble1".
            Dictionary<int, string> matrix_hash = new Dictionary<int, string>
            {
                    {7,"Move_Beach"},
                    {507,"Fixed_Beach"},
                    {17,"Move_Beach_Bubble"},


                    {117,"Move_Gum"},
                    {1170,"Move_Gum_Bubble"},


                    {91,"Move_Fly_Lock1"},
                    {92,"Move_Fly_Lock2"},
                    {93,"Move_Fly_Lock3"},
                    {94,"Move_Fly_Lock4"},
                    {95,"Move_Fly_Lock5"},
                    {96,"Move_Fly_Lock6"},

                    {910,"Move_Fly_Lock_Bubble1"},
                    {920,"Move_Fly_Lock_Bubble2"},
                    {930,"Move_Fly_Lock_Bubble3"},
                    {940,"Move_Fly_Lock_Bubble4"},
                    {950,"Move_Fly_Lock_Bubble5"},
                    {960,"Move_Fly_Lock_Bubble6"},



                    {48,"Move_Cat_Close"},
                    {58,"Move_Cat_Open"},
                    {480,"Move_Cat_Close_Bubble"},
                    {580,"Move_Cat_Open_Bubble"},


                    {81,"Move_Jar1"},
                    {82,"Move_Jar2"},
                    {83,"Move_Jar3"},
                    {84,"Move_Jar4"},
                    {85,"Move_Jar5"},
                    {86,"Move_Jar6"},


                    {581,"Fixed_Jar1"},
                    {582,"Fixed_Jar2"},
                    {583,"Fixed_Jar3"},
                    {584,"Fixed_Jar4"},
                    {585,"Fixed_Jar5"},
                    {586,"Fixed_Jar6"},


                    {810,"Move_Jar_Bubble1"},
                    {820,"Move_Jar_Bubble2"},
                    {830,"Move_Jar_Bubble3"},
                    {840,"Move_Jar_Bubble4"},
                    {850,"Move_Jar_Bubble5"},
                    {860,"Move_Jar_Bubble6"},

                    {147,"Move_Duck_Yes"},
                    {157,"Move_Duck_No"},
                    {1470,"Move_Duck_Yes_Bubble"},
                    {1570,"Move_Duck_No_Bubble"},

                    {67,"Move_Easter_Egg"},
                    {567,"Fixed_Easter_Egg"},
                    {77,"Move_Chocolate_Egg"},

                    {670,"Move_Easter_Egg_Bubble"},
                    {770,"Move_Chocolate_Egg_Bubble"},

                     {137,"Move_Shell"},
                    {1370,"Move_Shell_Bubble" },

                    //bowling
                    {89,"Fixed_Bowling"},
                    {309,"Fixed_Bowling"},
                    {319,"Fixed_Bowling"},
                    {329,"Fixed_Bowling"},
                    {339,"Fixed_Bowling"},
                    {349,"Fixed_Bowling"},
                    {359,"Fixed_Bowling"},
                    {169,"Fixed_Bowling"},


                    // brick
                    {9,"Fixed_Brick"},
                    {19,"Fixed_Brick_Bubble"},

                    {29,"Fixed_Brick_Layer_One"},
                    {39,"Fixed_Brick_Layer_Two"},
                    {49,"Fixed_Brick_Layer_Three"},
                    {59,"Fixed_Brick_Layer_Four"},

                    {290,"Fixed_Brick_Layer_One_Bubble"},
                    {390,"Fixed_Brick_Layer_Two_Bubble"},
                    {490,"Fixed_Brick_Layer_Three_Bubble"},
                    {590,"Fixed_Brick_Layer_Four_Bubble"},

                    {109,"Fixed_Brick_Block1"},
                    {119,"Fixed_Brick_Block2"},
                    {129,"Fixed_Brick_Block3"},
                    {139,"Fixed_Brick_Block4"},
                    {149,"Fixed_Brick_Block5"},
                    {159,"Fixed_Brick_Block6"},

                    {1090,"Fixed_Brick_Block_Bubble1"},
                    {1190,"Fixed_Brick_Block_Bubble2"},
                    {1290,"Fixed_Brick_Block_Bubble3"},
                    {1390,"Fixed_Brick_Block_Bubble4"},
                    {1490,"Fixed_Brick_Block_Bubble5"},
                    {1590,"Fixed_Brick_Block_Bubble6"},


                    // ice
                    {79,"Fixed_Ice"},
                    {790,"Fixed_Ice_Bubble"},
                    {579,"Fixed_Cage_Ice"  },



                    // metal
                    {219,"Fixed_Metal"},
                    {2190,"Fixed_Metal_Bubble"},



                    //statue
                    {729,"Fixed_Ring"},
                    {739,"Fixed_Ring"},


                    {69,"Fixed_Rotor"},
                    {690,"Fixed_Rotor_Bubble"},


                    {479,"Fixed_Stack"},
                    {489,"Fixed_Stack"},
                    {508,"Fixed_Toy_One"},
                    {518,"Fixed_Toy_Two"},
                    {528,"Fixed_Toy_Three"},
                    {538,"Fixed_Toy_Four"},

                    {31,"Move_Hat1"},
                    {32,"Move_Hat2"},
                    {33,"Move_Hat3"},
                    {34,"Move_Hat4"},
                    {35,"Move_Hat5"},
                    {36,"Move_Hat6"},

                     //pig
                     {57,"Move_Pig_Bank"},
                    {557,"Fixed_Pig_Bank"},
                    {47,"Move_Thief_Pig"},
                    {547,"Fixed_Thief_Pig"},

                    {570,"Move_Pig_Bank_Bubble"},
                    {470,"Move_Thief_Pig_Bubble"},

                    {87,"Move_Pumpkin_One"},
                    {587,"Fixed_Pumpkin_One"},


                    {870,"Move_Pumpkin_One_Bubble"},
                    {107,"Move_Soap"},


                    {97,"Move_Ufo_One"},

                    {970,"Move_Ufo_One_Bubble"},

                    //box
                    {51,"Fixed_Cage1_Block1"},
                    {52,"Fixed_Cage1_Block2"},
                    {53,"Fixed_Cage1_Block3"},
                    {54,"Fixed_Cage1_Block4"},
                    {55,"Fixed_Cage1_Block5"},
                    {56,"Fixed_Cage1_Block6"},


                    //pot
                    {71,"Fixed_Color_Blast_1"},
                    {72,"Fixed_Color_Blast_2"},
                    {73,"Fixed_Color_Blast_3"},
                    {74,"Fixed_Color_Blast_4"},
                    {75,"Fixed_Color_Blast_5"},
                    {76,"Fixed_Color_Blast_6"},




                    {5100,"Fixed_Horizontal_Blast"},//Fixed_blast_gem
                    {5200,"Fixed_Vertical_Blast"},//Fixed_blast_gem
                    {5300,"Fixed_Bomb_Blast"},
                    {5177,"Fixed_Crab"},


                    //move gems
                    {8,"Move_Toy_One"},
                    {18,"Move_Toy_Two"},
                    {28,"Move_Toy_Three"},
                    {38,"Move_Toy_Four"},

                    {80,"Move_Toy_One_Bubble"},
                    {180,"Move_Toy_Two_Bubble"},
                    {280,"Move_Toy_Three_Bubble"},
                    {380,"Move_Toy_Four_Bubble"},


                    {1,"Move_Block1"},
                    {2,"Move_Block2"},
                    {3,"Move_Block3"},
                    {4,"Move_Block4"},
                    {5,"Move_Block5"},
                    {6,"Move_Block6"},


                    {21,"Move_Block_Bmb1"},
                    {22,"Move_Block_Bmb2"},
                    {23,"Move_Block_Bmb3"},
                    {24,"Move_Block_Bmb4"},
                    {25,"Move_Block_Bmb5"},
                    {26,"Move_Block_Bmb6"},


                    {41,"Move_Block_Crystal1"},
                    {42,"Move_Block_Crystal2"},
                    {43,"Move_Block_Crystal3"},
                    {44,"Move_Block_Crystal4"},
                    {45,"Move_Block_Crystal5"},
                    {46,"Move_Block_Crystal6"},


                    {410,"Move_Block_Crystal_Bubble1"},
                    {420,"Move_Block_Crystal_Bubble2"},
                    {430,"Move_Block_Crystal_Bubble3"},
                    {440,"Move_Block_Crystal_Bubble4"},
                    {450,"Move_Block_Crystal_Bubble5"},
                    {460,"Move_Block_Crystal_Bubble6"},

                    {210,"Move_Block_Bmb_Bubble1" },
                    {220,"Move_Block_Bmb_Bubble2"},
                    {230,"Move_Block_Bmb_Bubble3"},
                    {240,"Move_Block_Bmb_Bubble4"},
                    {250,"Move_Block_Bmb_Bubble5"},
                    {260,"Move_Block_Bmb_Bubble6"},


                    {99,"None"},
                    {98,"Blank"},
                    {11,"Move_Block_Bubble1"},
                    {12,"Move_Block_Bubble2"},
                    {13,"Move_Block_Bubble3"},
                    {14,"Move_Block_Bubble4"},
                    {15,"Move_Block_Bubble5"},
                    {16,"Move_Block_Bubble6"},

                    //needs to be move gems
                    {100,"Move_Horizontal_Blast"},
                    {200,"Move_Vertical_Blast"},
                    {300,"Move_Bomb_Blast"},

                    //Bubble block
                    {10,"Bubble"},

                    {61,"Move_Color_Blast_1"},
                    {62,"Move_Color_Blast_2"},
                    {63,"Move_Color_Blast_3"},
                    {64,"Move_Color_Blast_4"},

                    {65,"Move_Color_Blast_5"},
                    {66,"Move_Color_Blast_6"},


                    {610,"Move_Color_Blast__Bubble1"},
                    {620,"Move_Color_Blast__Bubble2"},
                    {630,"Move_Color_Blast__Bubble3"},
                    {640,"Move_Color_Blast__Bubble4"},
                    {650,"Move_Color_Blast__Bubble5"},
                    {660,"Move_Color_Blast__Bubble6"},

                    {127,"Move_Ginger"},
                    {1270,"Move_Ginger_Bubble"},


                    {177,"Move_Crab"},
                    {1770,"Move_Crab_Bubble"},

                    {187,"Move_Teddy"},
                    {1870,"Move_Teddy_Bubble"},

                    {197,"Move_Teddy_Box"},
                    {1970,"Move_Teddy_Box_Bubble"},

                    {189,"Fixed_Toaster"},

                    {209,"Fixed_Canon_One"},
                    {409,"Fixed_Carton_One"},
                    {709,"Fixed_Coin_One"},
                    {7090,"Fixed_Coin_One_Bubble"},

                    {749,"Fixed_LaunchPad_One"},
                    {419,"Fixed_Toaster1"},
                    {429,"Fixed_Toaster2"},
                    {439,"Fixed_Toaster3"},
                    {449,"Fixed_Toaster4"},
                    {459,"Fixed_Toaster5"},
                    {469,"Fixed_Toaster6"},
                    {179,"Fixed_Igloo"},

                    {239,"Fixed_Washer_One"},

                    {759,"Fixed_Cookoo_Clock"},
                    {7590,"Fixed_Cookoo_Clock_Bubble"},

                     {217,"Move_Compass"},


                    {769,"Fixed_Safe"},
                    {7690,"Fixed_Safe_Bubble"},

                    {227,"Move_Purple_One"},
                    {779,"Fixed_Rockets"},
                    {789,"Fixed_Rockets"},
                    {799,"Fixed_Detonator"}

            };


            // Every cell starts as null, so a code missing from the table leaves its cell null.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    _matrix[i, j] = null;
                }
            }

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {

                    // virtualMatrix still holds the level codes here; each cell is set to 98 only
                    // at the end of its own pass.
                    if (matrix_hash.ContainsKey(virtualMatrix[i, j]))
                        _matrix[i, j] = matrix_hash[virtualMatrix[i, j]];

                    // Ice, cage ice and igloos all go into _listOfIce; an igloo also adds a
                    // Virus_Generator fixed item at the same cell.
                    if (_matrix[i, j] == "Fixed_Ice" || _matrix[i, j] == "Fixed_Cage_Ice" || _matrix[i, j] == "Fixed_Igloo")
                    {
                        _listOfIce.Add(new Point(i, j));

                        if (_matrix[i, j] == "Fixed_Igloo")
                            _list_of_fixed_items.Add(new Virus_Generator(i, j));


                    }

                    else if (_matrix[i, j] == "Bubble")
                    {
                        // A bare bubble code becomes a "Blank" cell with its bubble flag set, so
                        // the bubble is kept as a layer over the cell, not as a cell name.
                        _matrix[i, j] = "Blank";
                        _Bubble_matrix[i, j] = true;
                    }

                    else if (_matrix[i, j] == "Fixed_Ice_Bubble")
                    {
                        // Bubbled ice, and bubbled rotors below, are handled before the general
                        // "_Bubble" branch because they also have to join _listOfIce or
                        // _listOfRotor.
                        _listOfIce.Add(new Point(i, j));
                        _matrix[i, j] = "Fixed_Ice";
                        _Bubble_matrix[i, j] = true;
                    }
                    else if (_matrix[i, j] == "Fixed_Rotor")
                    {
                        _listOfRotor.Add(new Rotor(i, j, rotor_leaf));
                    }
                    else if (_matrix[i, j] == "Fixed_Rotor_Bubble")
                    {
                        _listOfRotor.Add(new Rotor(i, j, rotor_leaf));
                        _matrix[i, j] = "Fixed_Rotor";
                        _Bubble_matrix[i, j] = true;
                    }

                    else if (_matrix[i, j] == "Fixed_LaunchPad_One")
                    {
                        _list_of_fixed_items.Add(new LaunchPad(i, j, _matrix[i, j]));
                    }

                    else if (_matrix[i, j] == "Fixed_Washer_One")
                    {
                        _list_of_fixed_items.Add(new Washer(i, j, _matrix[i, j]));
                    }

                    else if (_matrix[i, j].Contains("Fixed_Toaster"))
                    {
                        // Contains matches "Fixed_Toaster" and "Fixed_Toaster1" to
                        // "Fixed_Toaster6" alike; each Toaster is built with its own cell name.
                        _list_of_fixed_items.Add(new Toaster(i, j, _matrix[i, j]));
                    }

                    else if (_matrix[i, j] == "Fixed_Canon_One")
                        _list_of_fixed_items.Add(new Canon(i, j, _matrix[i, j]));

                    else if (_matrix[i, j] == "Fixed_Carton_One")
                        _list_of_fixed_items.Add(new Egg_Carton(i, j, _matrix[i, j]));



                    else if (virtualMatrix[i, j] == 89)
                    {
                        // Bowling boards are told apart by raw code: 89 gets an empty suffix, and
                        // 309, 319 up to 359 get "1" to "6". Code 169 also maps to "Fixed_Bowling"
                        // but matches none of these branches, so it creates no Bowling_Board.
                        _listOfBowling.Add(new Bowling_Board(i, j, ""));
                    }
                    else if (virtualMatrix[i, j] == 309)
                    {
                        _listOfBowling.Add(new Bowling_Board(i, j, "1"));
                    }
                    else if (virtualMatrix[i, j] == 319)
                    {
                        _listOfBowling.Add(new Bowling_Board(i, j, "2"));
                    }
                    else if (virtualMatrix[i, j] == 329)
                    {
                        _listOfBowling.Add(new Bowling_Board(i, j, "3"));
                    }
                    else if (virtualMatrix[i, j] == 339)
                    {
                        _listOfBowling.Add(new Bowling_Board(i, j, "4"));
                    }
                    else if (virtualMatrix[i, j] == 349)
                    {
                        _listOfBowling.Add(new Bowling_Board(i, j, "5"));
                    }
                    else if (virtualMatrix[i, j] == 359)
                    {
                        _listOfBowling.Add(new Bowling_Board(i, j, "6"));
                    }
                    else if (virtualMatrix[i, j] == 479)
                    {
                        // Only code 479 creates a StackerRing, sized by stack_ring_count; 489
                        // shares the "Fixed_Stack" name without one. Likewise only 729 creates a
                        // Statue, and 739 does not.
                        _listOfStack.Add(new StackerRing(i, j, stack_ring_count));
                    }
                    else if (virtualMatrix[i, j] == 729)
                        _listOfStatue.Add(new Code_Files.Statue(i, j));
                    else if (_matrix[i, j].Contains("_Bubble"))
                    {
                        // Removing the marker leaves the plain cell name, with the bubble kept as
                        // a flag. "Move_Jar_Bubble1" becomes "Move_Jar1", and
                        // "Move_Color_Blast__Bubble2" becomes "Move_Color_Blast_2".
                        _matrix[i, j] = _matrix[i, j].Replace("_Bubble", "");
                        _Bubble_matrix[i, j] = true;
                    }
                    // This check stands outside the chain and runs after bubble stripping, so
                    // "Move_Block_Bmb_Bubble3", by now reduced to "Move_Block_Bmb3", also starts
                    // with _bombMovesCount.
                    if (_matrix[i, j].Contains("_Bmb"))
                    {
                        _bombMovesMatrix[i, j] = _bombMovesCount;
                    }


                    // 98 is the code the table maps to "Blank".
                    virtualMatrix[i, j] = 98;
                }
            }



            // Runs after the first pass, so AddToElementList sees cell names with bubble markers
            // already removed.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // add initial indexes////////
                    AddToElementList(_matrix[i, j]);
                }
            }
            // Coins get a pass of their own after all other fixed items, so they come after those
            // items in _list_of_fixed_items. A bubbled coin has already been stripped to
            // "Fixed_Coin_One", so it gets a FixedCoin too.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] == "Fixed_Coin_One")
                        _list_of_fixed_items.Add(new FixedCoin(i, j, "Fixed_Coin_One"));
                }
            }
            // These start as the number of each toy kind on the board, moving or fixed; for a kind
            // with a target they become the number still to spawn.
            int Toy_One_consume = 0, Toy_Two_consume = 0, Toy_Three_consume = 0, Toy_Four_consume = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // Each cell whose name contains "Toy" gets Add_Border, including a toy name
                    // not matched below; Move_Ginger cells get one too.
                    if (_matrix[i, j].Contains("Toy"))
                    {
                        if (_matrix[i, j] == "Move_Toy_One" || _matrix[i, j] == "Fixed_Toy_One")
                        {
                            _is_toy_matrix[i, j] = true;
                            Toy_One_consume++;
                        }
                        else if (_matrix[i, j] == "Move_Toy_Two" || _matrix[i, j] == "Fixed_Toy_Two")
                        {
                            _is_toy_matrix[i, j] = true;
                            Toy_Two_consume++;
                        }
                        else if (_matrix[i, j] == "Move_Toy_Three" || _matrix[i, j] == "Fixed_Toy_Three")
                        {
                            _is_toy_matrix[i, j] = true;
                            Toy_Three_consume++;
                        }
                        else if (_matrix[i, j] == "Move_Toy_Four" || _matrix[i, j] == "Fixed_Toy_Four")
                        {
                            _is_toy_matrix[i, j] = true;
                            Toy_Four_consume++;
                        }

                        Add_Border(i, j);
                    }
                    else if (_matrix[i, j] == "Move_Ginger")
                    {
                        Add_Border(i, j);
                    }
                }
            }
            // For each toy target the board count is subtracted from the target count. A target of
            // 10 "Move_Toy_Two" with 4 on the board leaves 6; a board holding more than the target
            // gives a negative number.
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                if (_list_of_target[i].Index == "Move_Toy_One")
                    Toy_One_consume = _list_of_target[i].Target_count - Toy_One_consume;
                else if (_list_of_target[i].Index == "Move_Toy_Two")
                    Toy_Two_consume = _list_of_target[i].Target_count - Toy_Two_consume;

                else if (_list_of_target[i].Index == "Move_Toy_Three")
                    Toy_Three_consume = _list_of_target[i].Target_count - Toy_Three_consume;

                else if (_list_of_target[i].Index == "Move_Toy_Four")
                    Toy_Four_consume = _list_of_target[i].Target_count - Toy_Four_consume;
            }
            // Each count adds that many copies of its toy name to _pet_generate_indexes, and zero
            // or a negative value adds none; in the example above six "Move_Toy_Two" entries are
            // queued.
            for (; Toy_One_consume > 0; Toy_One_consume--)
            {
                _pet_generate_indexes.Add("Move_Toy_One");
            }
            for (; Toy_Two_consume > 0; Toy_Two_consume--)
            {
                _pet_generate_indexes.Add("Move_Toy_Two");
            }
            for (; Toy_Three_consume > 0; Toy_Three_consume--)
            {
                _pet_generate_indexes.Add("Move_Toy_Three");
            }
            for (; Toy_Four_consume > 0; Toy_Four_consume--)
            {
                _pet_generate_indexes.Add("Move_Toy_Four");
            }

            // Toy generation is switched on when _pet_generate_indexes holds any entry and
            // "Move_Toy_Two" is not among the random spawn names; otherwise is_generate_toys keeps
            // its current value.
            if (_pet_generate_indexes.Count > 0 && !_random_indexes.Contains("Move_Toy_Two"))
                is_generate_toys = true;
        }
        #endregion
    }
}
