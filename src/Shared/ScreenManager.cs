using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using MyCamera;
using MyCamera.ViewportAdapters;
using TweenAccesors;
using TweenEngine;

namespace Shared
{
    /// <summary>
    /// The game's only component. It keeps the stack of screens (a full screen at the bottom and
    /// pop-ups over it), updates the top screen, draws them all from the bottom up on the 480x800
    /// virtual screen, and holds what every screen shares: the sprite batch, fonts, tweens, the
    /// camera, input state, ads and rewarded videos.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Enums
        public enum Language
        {
            English,
            NonEnglish
        }

        /// <summary>
        /// Same order as AdManager.AdPriority, so a value converts by number.
        /// </summary>
        public enum AdPriority
        {
            Google,
            Unity
        }

        public enum Orientation
        {
            Portrait,
            Landscape
        }

        private enum VideoEvent
        {
            Rewarded,
            Closed
        }
        #endregion

        #region Declaration
        internal static ScreenManager _instance;

        /// <summary>
        /// Screens being shown, bottom first. The bottom one is a full screen, the rest are pop-ups.
        /// </summary>
        public static List<GameScreen> gameScreens = new List<GameScreen>();

        /// <summary>
        /// The top screen, the only one that gets Update.
        /// </summary>
        public static GameScreen updateableGameScreen;

        /// <summary>
        /// The last gesture a screen read; taps are tested against it.
        /// </summary>
        public static GestureSample gesture1;
        public static MouseState mouseState1;
        public static SpriteFont GameFont;
        public static SpriteFont ArialFont;
        public static Language language = Language.English;

        /// <summary>
        /// Set by the version check on a web thread; MainPage shows the update dialog and clears it.
        /// </summary>
        public static volatile bool isNewVersionAvailable;

        /// <summary>
        /// True while the rewarded video asked for is the one that pays free coins.
        /// </summary>
        public static volatile bool free_coins;

        /// <summary>
        /// Asks for a new rewarded video to be loaded on the next frame.
        /// </summary>
        public static volatile bool can_load_reward_video;

        // The version check sends this name, and compares this build's number with the one it
        // gets back.
        public const string Game_Name = "tile_blast";
        public const int GameVersion = 1;

        // Coins paid for watching a free-coins video.
        private const int free_coin_reward = 50;

        // User agent of the version check; any browser-like string does.
        private static readonly string user_agent = "Mozilla/5.0 (Linux; Android) " + Game_Name + "/" + GameVersion;

        private const int virtual_width = 480;
        private const int virtual_height = 800;

        public SpriteBatch spriteBatch;
        public ContentManager screenManagerContent;
        public Texture2D blank;
        public TweenManager tweenManager;
        public Spine.SkeletonRenderer skeletonRenderer;
        public Camera2D _camera;
        public int device_width, device_height;
        public Rectangle adProviderRectangle;
        public int banner_ad_refresh_count;
        public AdManager _ads;
        public Activity1 _activiy;
        public Orientation screen_orientation;
        public bool isWindowsPhone;

        private BoxingViewportAdapter viewportAdapter;
        private TweenTexture2D number_show;
        private AdRequest adRequest;
        private readonly HashSet<GameScreen> initialisedScreens = new HashSet<GameScreen>();
        private readonly List<GameScreen> drawList = new List<GameScreen>();

        // Rewarded-video callbacks come on other threads; they are queued and applied in Update.
        private readonly ConcurrentQueue<VideoEvent> videoEvents = new ConcurrentQueue<VideoEvent>();
        private bool video_paid;
        private bool ads_requested;
        private volatile bool ads_created;
        #endregion

        #region Constructor
        /// <summary>
        /// Runs inside the game's constructor, before a graphics device exists; everything that
        /// needs one is made in LoadContent.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
            _instance = this;
            tweenManager = new TweenManager();
            Tween.registerAccessor(typeof(TweenTexture2D), new SpriteAccessor());
            Tween.registerAccessor(typeof(TweenObject), new Vector2Accessor());
            screenManagerContent = game.Content;
            _activiy = Activity1._instance;
            _ads = new AdManager();
            device_width = virtual_width;
            device_height = virtual_height;
            screen_orientation = Orientation.Portrait;
            isWindowsPhone = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Which ad network is asked first. Setting it also sets AdManager.adPriority, which is
        /// what AdManager reads.
        /// </summary>
        public AdPriority adPriority
        {
            get { return (AdPriority)(int)AdManager.adPriority; }
            set { AdManager.adPriority = (AdManager.AdPriority)(int)value; }
        }

        /// <summary>
        /// The digit sprite DrawNumber draws with. Its frames ("0".."9", "plus") are on LevelPage
        /// texture 13, which the splash screen loads; the texture is taken on first use.
        /// </summary>
        public TweenTexture2D _number_show
        {
            get
            {
                if (number_show == null)
                    number_show = new TweenTexture2D(null, Vector2.Zero, Vector2.One, 0f, Color.White, "0");
                if (number_show._image == null)
                    number_show.SetImage(LevelPage.Instance._textures[13]);
                return number_show;
            }
        }
        #endregion

        #region Game Loop
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            blank = new Texture2D(GraphicsDevice, 1, 1);
            blank.SetData(new[] { Color.White });
            viewportAdapter = new BoxingViewportAdapter(GraphicsDevice, virtual_width, virtual_height);
            _camera = new Camera2D(viewportAdapter);
            skeletonRenderer = new Spine.SkeletonRenderer(GraphicsDevice);

            GameFont = screenManagerContent.Load<SpriteFont>("Fonts/GameFont");
            ArialFont = screenManagerContent.Load<SpriteFont>("Fonts/ArialFont");

            // Version check: sets isNewVersionAvailable, adPriority and banner_ad_refresh_count
            // when the answer comes.
            adRequest = new AdRequest(this, user_agent);
            adRequest.RequestAd();
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            tweenManager.update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // Ads are made on the first frame, after the splash screen has read the saved settings
            // (whether ads are on).
            if (!ads_requested)
                CreateAds();

            ApplyVideoEvents();

            if (can_load_reward_video && ads_created)
            {
                can_load_reward_video = false;
                _ads.LoadRewardAd();
            }

            mouseState1 = Mouse.GetState();

            if (updateableGameScreen != null)
                updateableGameScreen.Update(gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// Clears the whole window to black, then draws every screen, bottom first, inside one
        /// batch on the boxed area. Screens do not begin the batch; Spine helpers end it and begin
        /// it again with the camera's matrix.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            PresentationParameters backBuffer = GraphicsDevice.PresentationParameters;
            GraphicsDevice.Viewport = new Viewport(0, 0, backBuffer.BackBufferWidth, backBuffer.BackBufferHeight);
            GraphicsDevice.Clear(Color.Black);
            viewportAdapter.Reset();

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                _camera.GetViewMatrix(Vector2.Zero));
            // A copy, in case a screen changes the stack while it draws.
            drawList.Clear();
            drawList.AddRange(gameScreens);
            for (int i = 0; i < drawList.Count; i++)
                drawList[i].Draw(gameTime);
            spriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion

        #region Screens
        /// <summary>
        /// Shows screen on top. A full screen (isPopUp false) replaces everything shown; a pop-up
        /// goes over the screens shown. A screen gets Initialize and LoadContent the first time it
        /// is shown and ReInitialize every time.
        /// </summary>
        /// <param name="reserved">Every caller passes false; its meaning is not known, and it is
        /// ignored.</param>
        public void setCurrentScreen(GameScreen screen, bool isPopUp = false, bool reserved = false)
        {
            screen.screenManager = this;
            if (initialisedScreens.Add(screen))
            {
                screen.Initialize();
                screen.LoadContent();
            }

            if (!isPopUp)
                gameScreens.Clear();
            gameScreens.Remove(screen);
            gameScreens.Add(screen);
            updateableGameScreen = screen;
            DropPendingGestures();

            screen.ReInitialize();

            // ReInitialize may already have shown another screen over this one.
            if (updateableGameScreen == screen)
                ApplyScreenSettings(screen);
        }

        /// <summary>
        /// Closes the top pop-up, whoever calls it. The screen under it goes on as it was: it is
        /// not initialised again. With one screen shown, nothing happens.
        /// </summary>
        public void swapScreen()
        {
            if (gameScreens.Count <= 1)
                return;
            gameScreens.RemoveAt(gameScreens.Count - 1);
            updateableGameScreen = gameScreens[gameScreens.Count - 1];
            DropPendingGestures();
            ApplyScreenSettings(updateableGameScreen);
        }

        /// <summary>
        /// Gestures, ad rectangle and banner of the screen now on top. The gesture type is a
        /// global, so the last screen constructed would win otherwise; a screen that set none keeps
        /// the one in force.
        /// </summary>
        private void ApplyScreenSettings(GameScreen screen)
        {
            if (screen.myGestureType != GestureType.None)
                TouchPanel.EnabledGestures = screen.myGestureType;
            screen.SetAdRectangle();
            if (ads_created)
            {
                bool top = screen.isTopAddAvailable, bottom = screen.isBottomAddAvailable;
                _activiy.RunOnUiThread(() => _ads.UpdateAds(top, bottom));
            }
        }

        /// <summary>
        /// Taps left over from the screen that was on top are not passed to the new one.
        /// </summary>
        private static void DropPendingGestures()
        {
            while (TouchPanel.IsGestureAvailable)
                TouchPanel.ReadGesture();
        }
        #endregion

        #region Input
        /// <summary>
        /// True when the last gesture, taken from window pixels to the 480x800 virtual screen,
        /// lies in rectangle (virtual units).
        /// </summary>
        public bool checkPoints(Rectangle rectangle)
        {
            return rectangle.Contains(GestureOnScreen());
        }

        /// <summary>
        /// Same as checkPoints(Rectangle) for the rectangle with this top-left corner and size.
        /// </summary>
        public bool checkPoints(Vector2 topLeft, int width, int height)
        {
            return checkPoints(new Rectangle((int)topLeft.X, (int)topLeft.Y, width, height));
        }

        /// <summary>
        /// True when the last gesture is on the ad the top screen shows; the screen then ignores it.
        /// </summary>
        public bool isClickOnAdd()
        {
            GameScreen screen = updateableGameScreen;
            if (!AdManager.is_enable_ads || screen == null)
                return false;
            if (!screen.isBottomAddAvailable && !screen.isServerAddAvailable)
                return false;
            return adProviderRectangle.Contains(GestureOnScreen());
        }

        private Vector2 GestureOnScreen()
        {
            return _camera.WindowToVirtual(gesture1.Position, Vector2.Zero);
        }
        #endregion

        #region Tweens
        /// <summary>
        /// Moves one value of tweenObject by amount (relative to where it is), with its Equation.
        /// </summary>
        public void UpdateTween(TweenObject tweenObject, int tweenType, float duration, float amount)
        {
            Tween.to(tweenObject, tweenType, duration).targetRelative(amount).ease(tweenObject.Equation).start(tweenManager);
        }

        /// <summary>
        /// Moves one value of tweenObject to target, with its Equation.
        /// </summary>
        public void UpdateTweenTarget(TweenObject tweenObject, int tweenType, float duration, float target)
        {
            Tween.to(tweenObject, tweenType, duration).target(target).ease(tweenObject.Equation).start(tweenManager);
        }
        #endregion

        #region Ads
        /// <summary>
        /// Makes the banner, the interstitial and the rewarded video on the UI thread, then loads
        /// an interstitial and a video. Without an activity the game runs without ads.
        /// </summary>
        private void CreateAds()
        {
            ads_requested = true;
            if (_activiy == null)
                return;
            _activiy.RunOnUiThread(() =>
            {
                _ads.CreateAd(_activiy);
                _ads.LoadInterstitial();
                _ads.LoadRewardAd();
                ads_created = true;
                GameScreen screen = updateableGameScreen;
                if (screen != null)
                    _ads.UpdateAds(screen.isTopAddAvailable, screen.isBottomAddAvailable);
            });
        }

        /// <summary>
        /// Shows an interstitial for this level if one is due, and loads the next one.
        /// </summary>
        public void ShowInterstitialAd(int level)
        {
            if (!ads_created)
                return;
            _ads.ShowInterstitialAd(level);
            _ads.LoadInterstitial();
        }

        /// <summary>
        /// A rewarded video played to the end. Called by the ad networks on their own threads.
        /// </summary>
        /// <param name="provider">"google" or "unity".</param>
        public void Reward_User(string provider)
        {
            videoEvents.Enqueue(VideoEvent.Rewarded);
        }

        /// <summary>
        /// A rewarded video closed; it comes after Reward_User when the video paid. Called by the
        /// ad networks on their own threads.
        /// </summary>
        public void CloseVideo()
        {
            videoEvents.Enqueue(VideoEvent.Closed);
        }

        /// <summary>
        /// Applies the rewarded-video events in the order they came. A free-coins video adds coins
        /// and saves them; any other video is the out-of-moves offer and gives 5 moves. A moves
        /// video closed without paying lets the player go on without them.
        /// </summary>
        private void ApplyVideoEvents()
        {
            VideoEvent videoEvent;
            while (videoEvents.TryDequeue(out videoEvent))
            {
                if (videoEvent == VideoEvent.Rewarded)
                {
                    if (free_coins)
                    {
                        free_coins = false;
                        MainPage.TotalCoins += free_coin_reward;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    }
                    else
                    {
                        Toy_Blast.GamePlay.Instance.RewardUserMoves();
                    }
                    video_paid = true;
                }
                else
                {
                    if (!video_paid)
                    {
                        if (free_coins)
                            free_coins = false;
                        else
                            Toy_Blast.GamePlay.Instance.UserClosedVideoWithoutReward();
                    }
                    video_paid = false;
                    if (ads_created)
                        _ads.LoadRewardAd();
                }
            }
        }
        #endregion

        #region Platform
        /// <summary>
        /// Shows a native dialog with an OK button that goes back to full screen. Safe from any
        /// thread.
        /// </summary>
        public void ShowAlertDialog(string title, string message)
        {
            if (_activiy == null)
                return;
            _activiy.RunOnUiThread(() =>
            {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(_activiy);
                alert.SetTitle(title);
                alert.SetMessage(message);
                alert.SetPositiveButton("OK", (sender, args) =>
                {
                    Do_full_screen();
                });
                alert.SetCancelable(false);
                alert.Show();
            });
        }

        /// <summary>
        /// Hides the system bars again, on the UI thread.
        /// </summary>
        public void Do_full_screen()
        {
            if (_activiy != null)
                _activiy.RunOnUiThread(_activiy.Do_full_screen);
        }
        #endregion
    }
}
