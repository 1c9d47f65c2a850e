using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using MyCamera;
using MyCamera.ViewportAdapters;
using Microsoft.Xna.Framework.Input;
namespace Shared
{
    public class Start : Game
    {
        private GraphicsDeviceManager graphicsDeviceManager;
        private SpriteBatch spriteBatch;		// Объект для рисования.
        private ScreenManager myScreenManager;	// Командир отображения в View_Port.

        public static Texture2D _backKey;
        public Start()
        {
            graphicsDeviceManager = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";
#if __ANDROID__
            // эквивалент строчки в манифесте второй абзац.
            graphicsDeviceManager.SupportedOrientations = DisplayOrientation.Portrait;
#endif

            // Мышь имитирует касания.
            TouchPanel.EnableMouseGestures = true;
            TouchPanel.EnableMouseTouchPoint = true;

            // 30 кадров в секунду.
            TargetElapsedTime = System.TimeSpan.FromTicks(333333);

            // Full screen
            graphicsDeviceManager.IsFullScreen = true;

            InactiveSleepTime = TimeSpan.FromSeconds(1.0f);
            
            myScreenManager = new ScreenManager(this);
            Components.Add(myScreenManager);

            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            base.Initialize();                    
        }

        protected override void LoadContent()
        {            
            base.LoadContent();
            spriteBatch = new SpriteBatch(GraphicsDevice);
            AudioManager.LoadSounds(Content);
            AudioManager.LoadMusic(Content);
            myScreenManager.setCurrentScreen(SplashScreen.Instance, false, false);
        }
    }
}
