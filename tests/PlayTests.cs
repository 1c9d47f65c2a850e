/*
 * Drives level 1 through the shared game fixture by tapping cells and stepping frames until the
 * checked state appears. The tests read and write the game's static fields directly (board matrix,
 * moves, targets, coins, level number) to set up a blast, a special, a win, a loss or an unmatched
 * board before tapping. The class belongs to the "Game" collection, so xUnit runs it apart from
 * the other classes in that collection, and they all share the one fixture.
 */
using System.Linq;
using DBHelper;
using Shared;
using Toy_Blast;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Playing a level: blasts, refills, moves, specials made from groups, winning and losing.
    /// </summary>
    [Collection("Game")]
    public class PlayTests
    {
        readonly GameFixture game;

        public PlayTests(GameFixture fixture)
        {
            game = fixture;
            // xUnit builds a new instance for each test, so each one starts level 1 afresh with
            // its 20 moves and the colour-1 cube at (1, 5) that the asserts below rely on.
            game.StartLevel(1);
        }

        [Fact]
        public void APairIsBlastedRefilledAndCostsAMove()
        {
            Assert.Equal("Move_Block1", GamePlay._matrix[1, 5]);
            game.TapCell(1, 5);
            Assert.Equal(19, GamePlay.moves);
            // Settle waits until touch is allowed again and the collect list is empty, so the
            // refill has filled every cell before the board is checked for blanks.
            game.Settle();
            Assert.DoesNotContain("Blank", GamePlay._matrix.Cast<string>());
            Assert.Equal(8, GamePlay.Instance._list_of_target[0].Level_display_count);
            Assert.True(GamePlay.levelScore > 0);
        }

        [Fact]
        public void ALoneCubeChangesNothing()
        {
            // The board, flattened row by row, is kept so the comparison after the tap covers
            // every cell: a lone cube at (0, 0) must neither blast nor cost a move.
            string[] before = GamePlay._matrix.Cast<string>().ToArray();
            game.TapCell(0, 0);
            game.Step(30);
            Assert.Equal(20, GamePlay.moves);
            Assert.Equal(before, GamePlay._matrix.Cast<string>());
        }

        [Fact]
        public void GroupsOfFiveSevenAndNineMakeARocketABombAndADiscoBall()
        {
            // Each case starts from a board where no neighbours match and paints one straight
            // group, so the tapped group is the only one and its size alone picks the special.
            PlayHelpers.NoMatchBoard();
            for (int j = 0; j < 5; j++)
                GamePlay._matrix[4, j] = "Move_Block3";
            game.TapCell(4, 0);
            game.Settle();
            Assert.Contains(GamePlay._matrix[4, 0], new[] { "Move_Horizontal_Blast", "Move_Vertical_Blast" });

            PlayHelpers.NoMatchBoard();
            for (int j = 0; j < 7; j++)
                GamePlay._matrix[5, j] = "Move_Block2";
            game.TapCell(5, 1);
            game.Settle();
            Assert.Equal("Move_Bomb_Blast", GamePlay._matrix[5, 1]);

            PlayHelpers.NoMatchBoard();
            // Eight cubes in row 6 plus (7, 0) make a group of nine, and after settling the
            // colour-4 disco ball is expected at (7, 2), one row below the tapped cell.
            for (int j = 0; j < 8; j++)
                GamePlay._matrix[6, j] = "Move_Block4";
            GamePlay._matrix[7, 0] = "Move_Block4";
            game.TapCell(6, 2);
            game.Settle();
            Assert.Equal("Move_Color_Blast_4", GamePlay._matrix[7, 2]);
        }

        [Fact]
        public void MeetingTheTargetsWinsSavesTheLevelAndUnlocksTheNext()
        {
            // LevelNumber is lowered to 1 so that the win can be seen raising it to 2 and saving
            // level 2 as the reached level.
            MainPage.LevelNumber = 1;
            foreach (Target target in GamePlay.Instance._list_of_target)
            {
                // Colour 1 is set to 2 and every other goal to 0, so the pair at (1, 5) alone
                // meets all targets; Target_count is given the same value.
                target.Level_display_count = target.Index == "Move_Block1" ? 2 : 0;
                target.Target_count = target.Level_display_count;
            }
            // With 3 moves the winning tap leaves 2, and the test waits for the jumping list to
            // fill and then for the summary, expecting moves at 0 by then.
            GamePlay.moves = 3;
            game.TapCell(1, 5);
            Assert.True(game.StepUntil(() => GamePlay.Instance._listOfJumping.Count > 0, 600));
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GameSummary.Instance, 1500));
            Assert.Equal(0, GamePlay.moves);
            Assert.True(GameSummary.isLevelComplete);
            Assert.Equal(2, MainPage.LevelNumber);
            tblStar saved = new DatabaseHelperClass().ReadLevelInfo(1);
            Assert.Equal(GamePlay.levelScore.ToString(), saved.Score);
            Assert.InRange(int.Parse(saved.Star), 1, 3);
            Assert.Equal("2", new DatabaseHelperClass().ReadLevelAndCoins().Level);
        }

        [Fact]
        public void OutOfMovesTheOfferSellsFiveMovesAndClosingItLoses()
        {
            // With 300 coins and 1 move, the tap that spends the last move opens the offer; the
            // buy tap at (240, 550) returns to the level with 5 moves and 100 coins fewer.
            MainPage.TotalCoins = 300;
            GamePlay.moves = 1;
            game.TapCell(1, 5);
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == BuyScreen.Instance));
            game.Step(40);
            game.Tap(240, 550);
            Assert.Same(GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(5, GamePlay.moves);
            Assert.Equal(200, MainPage.TotalCoins);

            // Setting moves to 0 reopens the offer after one step with no tap, and the tap at
            // (445, 215) closes it, ending the level as a loss.
            GamePlay.moves = 0;
            game.Step();
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);
            game.Step(40);
            game.Tap(445, 215);
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GameSummary.Instance));
            Assert.False(GameSummary.isLevelComplete);
        }

        [Fact]
        public void ABoardWithNoMoveIsShuffledIntoOneWithAMove()
        {
            PlayHelpers.NoMatchBoard();
            // The sorted cells are kept so the test can check later that the shuffle only
            // rearranged cubes: the same colours, now with a match available.
            string[] colours = GamePlay._matrix.Cast<string>().OrderBy(v => v).ToArray();
            Assert.False(GamePlay.Instance.is_Match_Available());
            Assert.True(game.StepUntil(() => GamePlay.Instance.canDetectTouch && GamePlay.Instance._list_of_swap_elements.Count == 0));
            Assert.True(GamePlay.Instance.is_Match_Available());
            Assert.Equal(colours, GamePlay._matrix.Cast<string>().OrderBy(v => v).ToArray());
        }
    }
}
