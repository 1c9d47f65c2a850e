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

        public static void Settle(this GameFixture game)
        {
            game.StepUntil(() => GamePlay.Instance.canDetectTouch && GamePlay.Instance._listOfCollect.Count == 0, 1500);
        }
    }
}
