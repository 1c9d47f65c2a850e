/*
 * Walks the menu screens through taps at fixed virtual-screen points, checking after each tap
 * which screen the manager updates and what went into the save database. The shop test installs a
 * billing stub through CrossInAppBilling.Current and sets it back to null in a finally block, so
 * the stub is gone once the tap is done. The pause and retry tests start level 2 and expect the
 * level back with its 25 moves and its own cube at (3, 3).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DBHelper;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Shared;
using Toy_Blast;
using Toy_Blast.Code_Files;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main page, the shop, the pause menu and the level summary, used through their buttons.
    /// </summary>
    [Collection("Game")]
    public class ScreenFlowTests
    {
        readonly GameFixture game;

        public ScreenFlowTests(GameFixture fixture)
        {
            game = fixture;
        }

        [Fact]
        public void TheMainPageSavesTheSoundSwitchAndPlaysOnToTheLevels()
        {
            // From the level page, the tap at (40, 45) leads back to the main page, as the next
            // assert shows.
            game.Manager.setCurrentScreen(LevelPage.Instance);
            game.Tap(40, 45);
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            // settingArray[0] is the sound switch, so 1 - sound is its flipped value, and row id 1
            // of the database stores that value as text.
            int sound = MainPage.settingArray[0];
            game.Tap(345, 725);
            game.Step();
            Assert.Equal(1 - sound, MainPage.settingArray[0]);
            Assert.Equal((1 - sound).ToString(), new DatabaseHelperClass().ReadModeInformation()[0].Sound);
            game.Tap(240, 520);
            game.Step();
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
        }

        /// <summary>
        /// A billing service that sells everything, as a test alone may set it.
        /// </summary>
        class PaidBilling : IInAppBilling
        {
            /// <summary>
            /// Every call succeeds: connecting returns true, a purchase returns one for the asked
            /// product, and consuming returns null.
            /// </summary>
            public Task<bool> ConnectAsync(ItemType itemType) => Task.FromResult(true);
            public Task DisconnectAsync() => Task.CompletedTask;
            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) => Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());
            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload) => Task.FromResult(new InAppBillingPurchase { ProductId = productId, Id = "1", PurchaseToken = "t" });
            public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken) => Task.FromResult<InAppBillingPurchase>(null);
        }

        [Fact]
        public void TheShopSellsCoinsOnlyWhenBillingSaysPaid()
        {
            game.Manager.setCurrentScreen(LevelPage.Instance);
            game.Tap(430, 45);
            Assert.Same(BuyCoinsScreen.Instance, ScreenManager.updateableGameScreen);
            // With no billing service set, tapping the first pack at (365, 143) must leave the 50
            // coins as they are.
            MainPage.TotalCoins = 50;
            game.Tap(365, 143);
            Assert.Equal(50, MainPage.TotalCoins);
            CrossInAppBilling.Current = new PaidBilling();
            try
            {
                game.Tap(365, 143);
            }
            finally
            {
                CrossInAppBilling.Current = null;
            }
            // The paid tap added 1000 coins to the 50 and saved the 1050 in row id 2.
            Assert.Equal(1050, MainPage.TotalCoins);
            Assert.Equal("1050", new DatabaseHelperClass().ReadModeInformation()[1].TotalCoin);
            game.Tap(430, 53);
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
        }

        [Fact]
        public void ThePauseMenuRestartsOrResumesTheLevel()
        {
            game.StartLevel(2);
            // On a fresh level the first round resumes through (370, 415), and play returns with
            // the 25 moves untouched.
            game.Tap(455, 705);
            game.Step(40);
            game.Tap(370, 415);
            game.Step(45);
            Assert.Same(GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(25, GamePlay.moves);

            // The board and moves are changed first, so the restart through (240, 415) can be seen
            // bringing back 25 moves and the colour-5 cube at (3, 3).
            PlayHelpers.NoMatchBoard();
            GamePlay.moves = 9;
            game.Tap(455, 705);
            game.Step(40);
            game.Tap(240, 415);
            game.Step(45);
            Assert.Same(GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(25, GamePlay.moves);
            Assert.Equal("Move_Block5", GamePlay._matrix[3, 3]);
        }

        [Fact]
        public void AfterALossRetryPlaysTheLevelAgain()
        {
            game.StartLevel(2);
            // With moves at 0 and canGoFurther set, the summary is expected to follow with no
            // offer, and (240, 600) on it is the retry button.
            GamePlay.moves = 0;
            GamePlay.Instance.canGoFurther = true;
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GameSummary.Instance));
            game.Step(40);
            game.Tap(240, 600);
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GamePlay.Instance, 100));
            Assert.Equal(25, GamePlay.moves);
            Assert.Equal("Move_Block5", GamePlay._matrix[3, 3]);
        }
    }
}
