/*
 * Checks the screen manager on the real screens. Pushing a popup keeps the screen under it on the
 * stack while only the popup is updated, and swapScreen pops back to that screen. checkPoints maps
 * window pixels onto the 480×800 virtual screen. The video tests call the ad object and the close
 * path directly, then check the coins or moves granted and the screen that follows.
 */
using Microsoft.Xna.Framework;
using Shared;
using Toy_Blast;
using Toy_Blast.Code_Files;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screen stack, taps on the virtual screen and the rewarded videos, through the real
    /// screens.
    /// </summary>
    [Collection("Game")]
    public class ScreenManagerTests
    {
        readonly GameFixture game;

        public ScreenManagerTests(GameFixture fixture)
        {
            game = fixture;
        }

        [Fact]
        public void APopUpDrawsOverItsScreenAndOnlyThePopUpUpdates()
        {
            game.StartLevel(2);
            int moves = GamePlay.moves;
            game.Tap(455, 705);
            // The pause tap pushes the message box over the level, so gameScreens lists both,
            // bottom first, while only the top one is updated.
            Assert.Equal(new GameScreen[] { GamePlay.Instance, MessageBox.Instance }, ScreenManager.gameScreens);
            Assert.Same(MessageBox.Instance, ScreenManager.updateableGameScreen);
            string[,] board = (string[,])GamePlay._matrix.Clone();
            game.Step(40);
            // Taps on every cell of row 7 while the popup is up must change neither the board nor
            // the moves.
            for (int j = 0; j < GamePlay.cols; j++)
                game.TapCell(7, j);
            game.Step(30);
            Assert.Equal(board, GamePlay._matrix);
            Assert.Equal(moves, GamePlay.moves);
            Assert.Same(MessageBox.Instance, ScreenManager.updateableGameScreen);

            // Without the second argument, setCurrentScreen leaves the new screen alone on the
            // stack.
            game.Manager.setCurrentScreen(LevelPage.Instance);
            Assert.Equal(new GameScreen[] { LevelPage.Instance }, ScreenManager.gameScreens);
        }

        [Fact]
        public void SwapScreenClosesThePopUpAndKeepsTheScreenUnder()
        {
            game.StartLevel(2);
            GamePlay.moves = 7;
            // Passing true pushes the coin shop over the level. The first swapScreen pops it with
            // the level's 7 moves kept, and after the second only one screen is left.
            game.Manager.setCurrentScreen(BuyCoinsScreen.Instance, true);
            game.Manager.swapScreen();
            Assert.Same(GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(7, GamePlay.moves);
            game.Manager.swapScreen();
            Assert.Single(ScreenManager.gameScreens);
        }

        [Fact]
        public void CheckPointsTakesWindowPixelsToTheVirtualScreen()
        {
            Rectangle window = game.Game.Window.ClientBounds;
            // The window must differ from 480×800 for the mapping to scale. A tap at the window's
            // centre maps to (240, 400), inside the 4×4 box at (238, 398) and outside the strip
            // from x 0 to 200.
            Assert.NotEqual(new Point(480, 800), window.Size);
            ScreenManager.gesture1 = new Microsoft.Xna.Framework.Input.Touch.GestureSample(
                Microsoft.Xna.Framework.Input.Touch.GestureType.Tap, default, new Vector2(window.Width / 2f, window.Height / 2f), Vector2.Zero, Vector2.Zero, Vector2.Zero);
            Assert.True(game.Manager.checkPoints(new Rectangle(238, 398, 4, 4)));
            Assert.False(game.Manager.checkPoints(new Rectangle(0, 0, 200, 800)));
        }

        [Fact]
        public void AVideoForFreeCoinsAddsAndSavesTheCoins()
        {
            MainPage.TotalCoins = 10;
            // With free_coins set, the video's reward raises the coin total, and the new total is
            // saved in row id 2.
            ScreenManager.free_coins = true;
            game.Manager._ads.ShowRewardedVideo();
            game.Step();
            Assert.True(MainPage.TotalCoins > 10);
            Assert.Equal(MainPage.TotalCoins.ToString(), new DBHelper.DatabaseHelperClass().ReadModeInformation()[1].TotalCoin);
        }

        [Fact]
        public void AVideoInTheOutOfMovesOfferAddsFiveMoves()
        {
            game.StartLevel(2);
            GamePlay.moves = 0;
            game.Step();
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);
            game.Step(40);
            // (240, 670) is the offer's video button, and its reward returns to the level with 5
            // moves.
            game.Tap(240, 670);
            game.Step();
            Assert.Same(GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(5, GamePlay.moves);
        }

        [Fact]
        public void AVideoClosedUnpaidLetsTheLevelEnd()
        {
            game.StartLevel(2);
            GamePlay.moves = 0;
            game.Step();
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);
            // Closing the video unpaid lets the zero-move level end, with the summary within 30
            // steps showing a loss.
            game.Manager.CloseVideo();
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GameSummary.Instance, 30));
            Assert.False(GameSummary.isLevelComplete);
        }
    }
}
