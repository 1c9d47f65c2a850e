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

                // Levels that bring in the fixed items (ids 30 to 49).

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
