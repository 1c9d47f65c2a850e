using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Android.Views;
using DBHelper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using Toy_Blast;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// One running game for all tests, started as Activity1.OnCreate starts it (save file, then
    /// Start), stepped frame by frame instead of by Game.Run, and tapped through the touch panel in
    /// window pixels.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly Start Game;
        public readonly string Home = Directory.CreateTempSubdirectory("game").FullName;

        /// <summary>
        /// The game's web requests go through a proxy on this port of 127.0.0.1, where a test can
        /// start the version-check stand-in server.
        /// </summary>
        public readonly int ProxyPort = FreePort();
        TimeSpan total;
        static readonly Type threading = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading");
        static readonly MethodInfo run_queued_work = threading.GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        static readonly FieldInfo game_thread = threading.GetField("_mainThreadId", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

        public GameFixture()
        {
            // On .NET for Linux the Personal folder, where the save file goes, is $HOME/Documents.
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ProxyPort);
            Activity1._instance = new Activity1();
            new DatabaseHelperClass().CreateDatabase();
            Game = new Start();
            Game.RunOneFrame();
            for (int i = 0; i < 2000 && ScreenManager.updateableGameScreen != LevelPage.Instance; i++)
            {
                Thread.Sleep(5);
                Step();
            }
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
        }

        /// <summary>
        /// The game's screen manager, used from the calling test's thread.
        /// </summary>
        public ScreenManager Manager
        {
            get
            {
                game_thread.SetValue(null, Environment.CurrentManagedThreadId);
                return ScreenManager._instance;
            }
        }

        /// <summary>
        /// One frame of 1/30 s. xunit may run each test on another thread, which then becomes the
        /// game's thread; GPU work that other threads queue for it (the splash screen loads on
        /// one) runs first, as Game.Tick does.
        /// </summary>
        public void Step(int frames = 1)
        {
            game_thread.SetValue(null, Environment.CurrentManagedThreadId);
            for (int i = 0; i < frames; i++)
            {
                run_queued_work.Invoke(null, null);
                TimeSpan frame = TimeSpan.FromSeconds(1 / 30.0);
                total += frame;
                GameTime time = new GameTime(total, frame);
                Manager.Update(time);
                Manager.Draw(time);
            }
        }

        public bool StepUntil(Func<bool> condition, int frames = 900)
        {
            for (int i = 0; i < frames && !condition(); i++)
                Step();
            return condition();
        }

        /// <summary>
        /// A tap at a point of the 480x800 virtual screen: a finger pressed on one frame and lifted on
        /// the next, handed to the touch panel as the host hands the player's touches; the top
        /// screen reads the tap that the touch panel makes of them on the frame after.
        /// </summary>
        public void Tap(float x, float y)
        {
            Vector2 origin = Manager._camera.WindowToVirtual(Vector2.Zero, Vector2.Zero);
            Vector2 unit = Manager._camera.WindowToVirtual(Vector2.One, Vector2.Zero) - origin;
            Vector2 window = (new Vector2(x, y) - origin) / unit;
            TouchInput.Touch(TouchLocationState.Pressed, window);
            Step();
            TouchInput.Touch(TouchLocationState.Released, window);
            Step();
        }

        public void TapCell(int row, int col)
        {
            Tap(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
        }

        static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
