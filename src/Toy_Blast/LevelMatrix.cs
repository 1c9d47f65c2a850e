namespace Toy_Blast
{
    /// <summary>
    /// The settings of each level that Levels.txt does not hold: moves, goals, the colours in play,
    /// the refill pool and what the level's pieces need. The board itself comes from Levels.txt.
    /// </summary>
    class LevelMatrix
    {
        private static LevelMatrix levelMatrix;
        public int moves;

        public static LevelMatrix Instance
        {
            get
            {
                if (levelMatrix == null)
                {
                    levelMatrix = new LevelMatrix();
                }
                return levelMatrix;
            }
        }

        public void Level(int levelId, int[,] matrix)
        {
            GamePlay game = GamePlay.Instance;
            GamePlay.rows = matrix.GetLength(0);
            GamePlay.cols = matrix.GetLength(1);
            game.virtualMatrix = matrix;
            game._list_of_target.Clear();
            switch (levelId)
            {
                case 1:
                    moves = 20;
                    GamePlay.targetScore = 2000;
                    AddTarget(1, 10);
                    AddTarget(2, 10);
                    AddColours(1, 2, 3, 4);
                    Help(1);
                    break;
                case 2:
                    moves = 25;
                    GamePlay.targetScore = 3000;
                    AddTarget(3, 15);
                    AddTarget(4, 15);
                    AddColours(1, 2, 3, 4, 5);
                    Help(3);
                    break;
                case 3:
                    moves = 30;
                    GamePlay.targetScore = 4000;
                    AddTarget(1, 20);
                    AddTarget(5, 20);
                    AddColours(1, 2, 3, 4, 5);
                    Help(5);
                    break;
                case 4:
                    moves = 25;
                    GamePlay.targetScore = 4000;
                    AddTarget(2, 20);
                    AddTarget(5, 20);
                    AddColours(1, 2, 3, 4, 5);
                    Help(7);
                    break;
                case 5:
                    moves = 25;
                    GamePlay.targetScore = 4000;
                    AddTarget(300, 1);
                    AddTarget(900, 2);
                    AddColours(1, 2, 3, 4);
                    Help(9);
                    break;
                // Levels that bring in the obstacles and goal items (ids 10 to 29).
                case 10: // acorns, one more comes with the refill
                    Obstacles(30, 13, 1, 2, 3, 4, 7);
                    AddTarget(7, 4);
                    break;
                case 11: // bubbles on cubes and on empty cells
                    Obstacles(30, 16);
                    AddTarget(10, 4);
                    break;
                case 12: // bricks of one to five layers
                    Obstacles(40, 19);
                    AddTarget(9, 6);
                    break;
                case 13: // caged cubes, caged rockets, bomb and disco ball
                    Obstacles(50, 22);
                    AddTarget(50, 8);
                    break;
                case 14: // web
                    Obstacles(30, 26);
                    AddTarget(79, 4);
                    break;
                case 15: // spider that spins web
                    Obstacles(30, 38);
                    AddTarget(1, 15);
                    AddTarget(2, 15);
                    break;
                case 16: // coloured bricks and jars
                    Obstacles(35, 27);
                    AddTarget(89, 4);
                    AddTarget(80, 4);
                    break;
                case 17: // bomb cubes
                    Obstacles(25, 28);
                    game._bombMovesCount = 15;
                    AddTarget(1, 15);
                    AddTarget(3, 15);
                    break;
                case 18: // pig banks and a thief pig
                    Obstacles(40, 29);
                    AddTarget(57, 3);
                    break;
                case 19: // magic hats, two more come with the refill
                    Obstacles(30, 31);
                    game._random_indexes.Add("Move_Hat");
                    game._max_element_in_board["Move_Hat"] = 2;
                    AddTarget(30, 6);
                    break;
                case 20: // crystal cubes, more come with the refill
                    Obstacles(30, 32);
                    game._random_indexes.Add("Move_Block_Crystal");
                    for (int colour = 1; colour <= 4; colour++)
                        AddTarget(40 + colour, 2);
                    break;
                case 21: // Easter eggs and gum
                    Obstacles(30, 33);
                    AddTarget(77, 2);
                    AddTarget(719, 2);
                    break;
                case 22: // glass cases
                    Obstacles(20, 35);
                    AddTarget(68, 2);
                    break;
                case 23: // pumpkins and ufos
                    Obstacles(30, 42);
                    AddTarget(107, 2);
                    AddTarget(97, 2);
                    break;
                case 24: // metal and soap; a blown soap lets one more come with the refill
                    Obstacles(40, 45);
                    game._random_indexes.Add("Move_Soap");
                    game._max_element_in_board["Move_Soap"] = 0;
                    AddTarget(219, 3);
                    AddTarget(10, 4);
                    break;
                case 25: // crab and caged crab
                    Obstacles(30, 49);
                    AddTarget(177, 2);
                    AddTarget(50, 1);
                    break;
                case 26: // fly locks and shell jars
                    Obstacles(40, 53);
                    AddTarget(90, 2);
                    AddTarget(137, 2);
                    break;
                case 27: // toys, a caged toy and ginger to bring to the ground
                    Obstacles(40, 10);
                    AddTarget(8, 2);
                    AddTarget(18, 1);
                    AddTarget(127, 1);
                    break;
                case 28: // teddies and their boxes
                    Obstacles(30, 54);
                    AddTarget(207, 2);
                    break;
                case 29: // ducks
                    Obstacles(25, 59);
                    AddTarget(147, 3);
                    break;

                // Levels that bring in the fixed items (ids 30 to 49).
                case 30: // rotor with four leaves
                    Obstacles(30, 30);
                    GamePlay.rotor_leaf = 4;
                    AddTarget(69, 1);
                    break;
                case 31: // stacker with three rings
                    Obstacles(25, 50);
                    GamePlay.stack_ring_count = 3;
                    AddTarget(479, 3);
                    break;
                case 32: // statue, broken by three rockets or bombs
                    Obstacles(30, 58);
                    AddTarget(729, 1);
                    break;
                case 33: // plate of eight layers
                    Obstacles(25, 34);
                    AddTarget(169, 8);
                    break;
                case 34: // board of ten pins of colour 1
                    Obstacles(50, 44);
                    AddTarget(269, 10);
                    break;
                case 35: // cookie jar
                    Obstacles(20, 39);
                    AddTarget(189, 6);
                    break;
                case 36: // cookie jars of colours 1 and 2
                    Obstacles(25, 48);
                    AddTarget(189, 6);
                    break;
                case 37: // acorn machine and one acorn
                    Obstacles(30, 41);
                    AddTarget(7, 4);
                    break;
                case 38: // washer
                    Obstacles(35, 43);
                    AddTarget(10, 3);
                    break;
                case 39: // egg maker and one egg
                    Obstacles(35, 47);
                    AddTarget(77, 4);
                    break;
                case 40: // launch pad
                    Obstacles(35, 52);
                    AddTarget(128, 2);
                    break;
                case 41: // two coins in ice
                    Obstacles(25, 56);
                    AddTarget(709, 2);
                    break;

                default:
                    moves = 30;
                    GamePlay.targetScore = 4000;
                    AddTarget(1, 20);
                    AddTarget(5, 20);
                    AddColours(1, 2, 3, 4, 5);
                    break;
            }
        }

        /// <summary>
        /// The tutorial overlay shown before the level's first move.
        /// </summary>
        void Help(int help_number)
        {
            GamePlay.Instance.helpTextNumber = help_number;
            GamePlay.Instance.isDrawHelp = true;
        }

        /// <summary>
        /// Moves, score and overlay of a level of ids 10 to 41, with cubes of colours 1 to 4 (or
        /// the given pool) as its refill.
        /// </summary>
        void Obstacles(int move_count, int help_number, params int[] colours)
        {
            moves = move_count;
            GamePlay.targetScore = 3000;
            AddColours(colours.Length > 0 ? colours : new[] { 1, 2, 3, 4 });
            Help(help_number);
        }

        void AddTarget(int code, int count)
        {
            GamePlay.Instance._list_of_target.Add(new Target(code, count, GamePlay.Instance._list_of_target.Count, GamePlay.rotor_leaf));
        }

        /// <summary>
        /// The colours a level starts with, which are also its refill pool.
        /// </summary>
        void AddColours(params int[] colours)
        {
            GamePlay.Instance._initial_indexes.AddRange(colours);
            GamePlay.Instance.Addindex_to_list(colours);
        }
    }
}
