using System.Collections.Generic;
using System.Linq;
using Shared;
using Toy_Blast;

namespace Tests
{
    /// <summary>
    /// Starting a level from the level page as a player does, past its goal screen and overlay.
    /// </summary>
    static class PlayHelpers
    {
        public static void StartLevel(this GameFixture game, int level)
        {
            MainPage.LevelNumber = GamePlay.Instance.valid_levels.Length;
            game.Manager.setCurrentScreen(LevelPage.Instance);
            LevelPage.Instance.page = (level - 1) / 12;
            game.Step();
            game.Tap(80 + ((level - 1) % 4) * 110, 160 + ((level - 1) % 12 / 4) * 120);
            game.Step(150);
            if (GamePlay.Instance.isDrawHelp)
                game.Tap(240, 400);
            game.StepUntil(() => GamePlay.Instance.canDetectTouch);
        }

        /// <summary>
        /// Fills the board with cubes of colours 1 to 4 that match nowhere.
        /// </summary>
        public static void NoMatchBoard()
        {
            for (int i = 0; i < GamePlay.rows; i++)
                for (int j = 0; j < GamePlay.cols; j++)
                {
                    GamePlay._matrix[i, j] = "Move_Block" + ((i + 2 * j) % 4 + 1);
                    GamePlay.Instance._bombMovesMatrix[i, j] = -1;
                    GamePlay.Instance._Bubble_matrix[i, j] = false;
                }
        }

        public static string[,] M => GamePlay._matrix;

        /// <summary>
        /// What is left of the level's goal of the index, as shown.
        /// </summary>
        public static int Goal(string index) => GamePlay.Instance._list_of_target.First(t => t.Index == index).Level_display_count;

        public static List<(int, int)> Cells(string value) =>
            (from i in Enumerable.Range(0, GamePlay.rows) from j in Enumerable.Range(0, GamePlay.cols) where M[i, j] == value select (i, j)).ToList();

        /// <summary>
        /// A plain cube of one colour, with no bubble name or other piece on it.
        /// </summary>
        public static bool IsCube(int i, int j) => M[i, j].StartsWith("Move_Block") && M[i, j].Length == "Move_Block1".Length;

        public static void Settle(this GameFixture game)
        {
            game.StepUntil(() => GamePlay.Instance.canDetectTouch && GamePlay.Instance._listOfCollect.Count == 0, 1500);
        }
    }
}
