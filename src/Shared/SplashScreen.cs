/*
 * A lazily created singleton splash screen that loads game assets. LoadContent loads audio, the
 * logo and level page textures, then starts a thread that loads main page and gameplay assets.
 * Draw and Update show a loading animation until the static progress value reaches 100, then
 * Update moves to the level page.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared.Helpers;
using System.Threading;
using Toy_Blast;

namespace Shared
{
    sealed class SplashScreen : GameScreen
    {
        /// <summary>
        /// Progress counter read by Update; reaching 100 triggers the screen switch, after which it
        /// is reset to 0.
        /// </summary>
        public static int progressvalue ;
        private Texture2D Logo, loading;
        private static SplashScreen splashScreen;
        private SplashScreen() { }
        public static bool isSplash;
        public static SplashScreen Instance
        {
            get
            {
                if (splashScreen == null)
                {
                    splashScreen = new SplashScreen();
                }
                return splashScreen;
            }
        }

        SpineAnimation loading_anim;

        public override void Initialize()
        {
            loading_anim = new SpineAnimation("loading", false);
            base.Initialize();

        }
        public override void LoadContent()
        {

             AudioManager.LoadSounds(screenManager.screenManagerContent);
             AudioManager.LoadMusic(screenManager.screenManagerContent);

            Logo = LoadAsset<Texture2D>("Splash");
            // Each slot is filled with the asset named by its index, e.g. slot 2 loads
            // LevelPage\2.
            for (int r = 0; r < LevelPage.Instance._textures.Length; r++)
                LevelPage.Instance._textures[r] = LoadAsset<Texture2D>("LevelPage\\" + r);
            LevelPage.Instance.Load_Files_Per_Mode();
            // Called last, so the synchronous loads above finish first; it returns at once while
            // the thread keeps loading.
            LoadAssetOnBackgroundThread();

            base.LoadContent();
        }
        void LoadAssetOnBackgroundThread()
        {
            new Thread(()=>
            {
                MainPage.Instance.button = LoadAsset<Texture2D>("MainPage\\play1");
                
                for (int r = 0; r < MainPage.Instance._texture.Length; r++)
                    MainPage.Instance._texture[r] = LoadAsset<Texture2D>("MainPage\\" + r);
              
                // GamePlay is given the screen manager before its own threaded load runs.
                GamePlay.Instance.screenManager = screenManager;
                GamePlay.Instance.LoadAssetOnThread();
            }).Start();
        }

        public override void Draw(GameTime gameTime)
        {

            spriteBatch.Draw(Logo, Rectangle(0, 0, Device_Width, Device_Height), Color.White);
            // The animation is centred horizontally at a fixed height of 700.
            loading_anim.Draw(spriteBatch, screenManager, Vector2(Device_Width / 2, 700));
            base.Draw(gameTime);
           

        }
        public override void Update(GameTime gameTime)
        {
            loading_anim.Update(gameTime);

            if (progressvalue >= 100)
            {
                AudioManager.PlayMusic("bg", true);
                // The progress reset below stops this switch from repeating on later frames.
                screenManager.setCurrentScreen(LevelPage.Instance,false,false);
                FeedbackHelper.Default.Initialise(screenManager,false);
                progressvalue = 0;
            }
            base.Update(gameTime);
        }
    }
}
