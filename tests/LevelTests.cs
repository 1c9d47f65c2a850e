/*
 * Checks the level page and the start of a level through the shared fixture. Taps use points of
 * the 480x800 virtual screen. The constructor puts the level page on screen at page 0 and steps
 * one frame. xunit builds a new instance for each test, so this runs before every test.
 */
using System.Linq;
using Shared;
using Toy_Blast;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The level page and the start of a level.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        readonly GameFixture game;

        public LevelTests(GameFixture fixture)
        {
            game = fixture;
            // Resetting the screen matters because an earlier test in the collection may have left
            // a level running.
            game.Manager.setCurrentScreen(LevelPage.Instance);
            LevelPage.Instance.page = 0;
            game.Step();
        }

        [Fact]
        public void TappingLevelOneBuildsItsBoardAndGoals()
        {
            // On page 0 this point is where the test expects level one's button.
            game.Tap(80, 160);
            Assert.Same(GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(1, GamePlay.levelNumber);
            Assert.Equal(new[] { 8, 8 }, new[] { GamePlay.rows, GamePlay.cols });
            Assert.Equal("Move_Block1", GamePlay._matrix[0, 0]);
            Assert.Equal("Move_Block4", GamePlay._matrix[7, 0]);
            Assert.Equal(new[] { "Move_Block1", "Move_Block2" }, GamePlay.Instance._list_of_target.Select(t => t.Index));
            Assert.All(GamePlay.Instance._list_of_target, t => Assert.Equal(10, t.Level_display_count));
            Assert.Equal(20, GamePlay.moves);
            // The six random entries repeat Block1 and Block2, in that order, after all four
            // colours.
            Assert.Equal(new[] { "Move_Block1", "Move_Block2", "Move_Block3", "Move_Block4", "Move_Block1", "Move_Block2" }, GamePlay.Instance._random_indexes);
            game.Step(10);
        }

        [Fact]
        public void ALockedLevelDoesNotStart()
        {
            // With LevelNumber at 1, the tap on the second button is expected to leave the level
            // page on screen.
            MainPage.LevelNumber = 1;
            game.Tap(190, 160);
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
        }
    
        [Fact]
        public void AChosenBoosterIsSpentAndPlacedOnTheBoard()
        {
            // Gives exactly one booster of index 1, so the next checks can see it spent to 0.
            LevelPage.Instance._power_count[1] = 1;
            game.Tap(240, 640);
            game.StartLevel(System.Array.IndexOf(GamePlay.Instance.valid_levels, 6) + 1);
            Assert.Equal(0, LevelPage.Instance._power_count[1]);
            Assert.Contains("Move_Bomb_Blast", GamePlay._matrix.Cast<string>());
            Assert.Equal("0", new DBHelper.DatabaseHelperClass().ReadModeInformation()[2].Launch);

            // With a bubble on every cell no plain cube is left, and the booster is not placed.
            for (int i = 0; i < GamePlay.rows; i++)
                for (int j = 0; j < GamePlay.cols; j++)
                    GamePlay.Instance._Bubble_matrix[i, j] = true;
            // Counts the bombs already there, so that the direct call below must add none.
            int bombs = GamePlay._matrix.Cast<string>().Count(v => v == "Move_Bomb_Blast");
            // Resets the generated count before the direct call, so that an earlier placement does
            // not bear on it.
            GamePlay.Instance._generated_ball = 0;
            GamePlay.Instance.Generate_Matrix_Values_On_Random_Block("Move_Bomb_Blast");
            Assert.Equal(bombs, GamePlay._matrix.Cast<string>().Count(v => v == "Move_Bomb_Blast"));
        }
    }
}
