/*
 * Starts the VersionServer program on a background thread, loaded by reflection with the fixture's
 * proxy port and a settings file, and checks what the game's ad request takes from it. A second
 * test checks that level 1 shows an overlay until a tap, and that level 6 starts at once.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Shared;
using Toy_Blast;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The version check at start and the tutorial overlay at the start of a level.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture fixture)
        {
            game = fixture;
        }

        [Fact]
        public void TheVersionCheckReadsTheServersSettingsThroughTheProxy()
        {
            string settings = Path.GetTempFileName();
            // The asserts below expect the game to use the tile_blast line: a new version is seen,
            // the ad priority is Unity and the banner refresh count is 7, the line's last number.
            File.WriteAllText(settings, "other 9 1 1\ntile_blast 5 2 7\n");
            MethodInfo main = Assembly.Load("VersionServer").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            new Thread(() => main.Invoke(null, new object[] { new[] { game.ProxyPort.ToString(), settings } })) { IsBackground = true }.Start();
            // Polls up to 100 times, 50 ms apart, about 5 s in all, until a TCP connect succeeds,
            // so the request is not sent before the server listens.
            for (int i = 0; i < 100 && !Listening(); i++)
                Thread.Sleep(50);

            ScreenManager.isNewVersionAvailable = false;
            new AdRequest(game.Manager, "test").RequestAd();
            // The flag is cleared first so only this request can set it, with a wait bounded the
            // same way.
            for (int i = 0; i < 100 && !ScreenManager.isNewVersionAvailable; i++)
                Thread.Sleep(50);
            Assert.True(ScreenManager.isNewVersionAvailable);
            Assert.Equal(ScreenManager.AdPriority.Unity, game.Manager.adPriority);
            Assert.Equal(7, game.Manager.banner_ad_refresh_count);
        }

        bool Listening()
        {
            try
            {
                // A refused connect throws SocketException, read as not listening yet; a client
                // that connects is closed at once.
                using (new TcpClient("127.0.0.1", game.ProxyPort))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void ALevelWithAnOverlayShowsItUntilATapAndOneWithoutStartsAtOnce()
        {
            game.Manager.setCurrentScreen(LevelPage.Instance);
            game.Step();
            // (80, 160) is the first tile on the first level page, which is where StartLevel's
            // formula puts level 1.
            game.Tap(80, 160);
            game.Step(150);
            Assert.True(GamePlay.Instance.isDrawHelp);
            Assert.False(GamePlay.Instance.canDetectTouch);
            // The overlay is still up 100 steps later, and only the tap at (240, 400) removes it
            // and allows touch; the first move then leaves 19 of 20.
            game.Step(100);
            Assert.True(GamePlay.Instance.isDrawHelp);
            game.Tap(240, 400);
            Assert.False(GamePlay.Instance.isDrawHelp);
            Assert.True(GamePlay.Instance.canDetectTouch);
            game.TapCell(1, 5);
            Assert.Equal(19, GamePlay.moves);

            // Level 6's index in valid_levels plus one gives the tile number that StartLevel taps
            // for it.
            game.StartLevel(System.Array.IndexOf(GamePlay.Instance.valid_levels, 6) + 1);
            Assert.False(GamePlay.Instance.isDrawHelp);
            Assert.True(GamePlay.Instance.canDetectTouch);
        }
    }
}
