/*
 * Abstract base for game screens. It gives derived screens the screen manager's sprite batch,
 * fonts, content and input, plus empty virtual lifecycle hooks for them to override. Gesture and
 * mouse state live in static fields on ScreenManager, so every screen reads the same values. It
 * also draws numbers as a row of per-character sprites through the manager's shared _number_show
 * object, and offers helpers that build Rectangle, Vector2 and Color values by filling static
 * fields. screenManager must be assigned before any member that reads it, including spriteBatch,
 * the device sizes, number drawing and the one-argument LoadAsset.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
    public abstract class GameScreen
    {
        
        #region Constructor
        // constructor 

        protected GameScreen()
        {

        }

        #endregion constructor
        #region public read only properities
        /// <summary>
        /// Backing fields for the ad and mouse flags exposed below; the setters for the top and
        /// bottom ad flags are protected.
        /// </summary>
        bool isMicrosoftAd=false, isServerAdd=false, isGoogleAd=false,
        isMousePressed=false;
        static SpriteFont font;
        bool isButtonClicked=false;
        ScreenManager myScreenManager;
        GestureType gestureType;
        /// <summary>
        /// Button size and text scale defaults, which derived screens can read or change through
        /// the properties below.
        /// </summary>
        private int ButtonWidth = 200, ButtonHeight = 70;
        private float TextScaling = 1;
        private List<string> WordsString = new List<string>();
        /// <summary>
        /// Holds -1 until a value is assigned.
        /// </summary>
        private int buttonNumber = -1;
        public int ButtonNumber
        {
            get { return buttonNumber; }
            set { buttonNumber = value; }
        }

        public bool IsButtonClicked
        {
            get { return isButtonClicked; }
            set { isButtonClicked = value; }
        }
        

        public int Button_Width
        {
            get { return ButtonWidth; }
            set { ButtonWidth = value; }
        }
        public bool isMouse_Pressed
        {
            get { return isMousePressed; }
            set { isMousePressed = value; }
        }
        public int Button_Height
        {
            get { return ButtonHeight; }
            set { ButtonHeight = value; }
        }
        public float Text_Scaling
        {
            get { return TextScaling; }
            set { TextScaling = value; }
        }
        public List<string> wordsList
        {
            get { return WordsString; }
            set { WordsString = value; }
        }

        public bool isServerAddAvailable
        {
            get { return isServerAdd; }
            set { isServerAdd = value; }
        }

        public bool isTopAddAvailable
        {
            get { return isMicrosoftAd; }
            protected set { isMicrosoftAd = value; }
        }

        public bool isBottomAddAvailable
        {
            get { return isGoogleAd; }
            protected set { isGoogleAd = value; }
        }
        /// <summary>
        /// the spritebatch that should be used to draw anything that is added or listed in this games screens
        /// </summary>
        public SpriteBatch spriteBatch
        {
            get
            {
                return screenManager.spriteBatch;
            }
        }

        /// <summary>
        /// to use any assets from XNA content pipeline
        /// </summary>
        public ScreenManager screenManager
        {
            get { return myScreenManager; }
            set { myScreenManager = value; }
        }
        /// <summary>
        /// game writing font for this games screens
        /// </summary>
        public static SpriteFont gameFont
        {
            get { return ScreenManager.GameFont; }
        }
        public static SpriteFont ArialFont
        {
            get { return ScreenManager.ArialFont; }
        }
        /// <summary>
        /// gesture type asked for gesture reads on the screen
        /// </summary>
        public GestureType myGestureType
        {
            get { return gestureType; }
            // Setting it also writes TouchPanel.EnabledGestures, which is global, so the last
            // screen to set it decides which gestures are read.
            set
            {
                gestureType = value;
                TouchPanel.EnabledGestures = value;
            }
        }

        /// <summary>
        /// gesture read by the screen; kept static in the screen manager so it can be used by multiple screens.
        /// </summary>
        public GestureSample gesture
        {
            get { return ScreenManager.gesture1; }
            protected set { ScreenManager.gesture1 = value; }
        }

        public MouseState MouseState
        {
            // Like gesture, this is stored statically on ScreenManager, so all screens share it.
            get { return ScreenManager.mouseState1; }
            protected set { ScreenManager.mouseState1 = value; }
        }

        public int Device_Width
        {
            get { return screenManager.device_width; }
        }
        public int Device_Height
        {
            get { return screenManager.device_height; }
        }
#endregion
        /// <summary>
        /// Scratch values shared by every screen instance; the helpers below overwrite them and
        /// return them by value, and since all three are structs each result is an independent
        /// copy.
        /// </summary>
        static Rectangle rect = new Rectangle(0,0,0,0);
        static Vector2 vect = new Vector2(0, 0);
        static Color _color = Color.White;
        /// <summary>
        /// The default lifecycle hooks do nothing; derived screens override the ones they need.
        /// </summary>
        public virtual void Initialize()
        {
        }

        public virtual void ReInitialize()
        {
            
        }
        
        /// <summary>
        /// to load content when needed
        /// </summary>
        public virtual void LoadContent()
        {
        }

        /// <summary>
        /// this is to draw the contents which are to be drawn with their assigned spritebatch ready to start by the 
        /// derived classes
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Draw(GameTime gameTime)
        {

        }
        
        /// <summary>
        /// Reused by both number-drawing methods and reset on each call.
        /// </summary>
        int counter;
        string sub_string;
        /// <summary>
        /// Draws each character as the sprite named image_name plus that character: with prefix
        /// "d", score "42" and gap 15, it draws d4 at position and d2 15 units to the right.
        /// Spacing comes from gap, not sprite width, and scale applies to each sprite but not to
        /// the gap.
        /// </summary>
        public void DrawNumber(string myScore, string image_name, Vector2 position, float scale = 1f,float gap=15)
        {
            float factor = gap;
            screenManager._number_show.setScale(scale, scale);
            counter = 0;
            while (counter < myScore.Length)
            {
                sub_string = image_name + myScore.Substring(counter, 1);
                screenManager._number_show.SetImagename(sub_string);
                spriteBatch.Draw(screenManager._number_show._image, position+Vector2(counter*factor,0), screenManager._number_show.getSource(), Color.White, screenManager._number_show.getAngle(), screenManager._number_show.getCenter(), screenManager._number_show.getScale(), SpriteEffects.None, 0);
                counter++;

            }
        }

        /// <summary>
        /// Draws the sprite image_name + "plus" at position, then the digits shifted one gap to the
        /// right, so "7" with gap 15 puts the digit at 15.
        /// </summary>
        public void DrawNumberWithPlus(string myScore, string image_name, Vector2 position, float scale = 1f, float gap = 15)
        {
            float factor = gap;
            screenManager._number_show.setScale(scale, scale);
            counter = 0;

            screenManager._number_show.SetImagename(image_name + "plus");
            spriteBatch.Draw(screenManager._number_show._image, position + Vector2(0, 0), screenManager._number_show.getSource(), Color.White, screenManager._number_show.getAngle(), screenManager._number_show.getCenter(), screenManager._number_show.getScale(), SpriteEffects.None, 0);
            while (counter < myScore.Length)
            {
                sub_string = image_name + myScore.Substring(counter, 1);
                screenManager._number_show.SetImagename(sub_string);
                spriteBatch.Draw(screenManager._number_show._image, position + Vector2((counter + 1) * factor, 0), screenManager._number_show.getSource(), Color.White, screenManager._number_show.getAngle(), screenManager._number_show.getCenter(), screenManager._number_show.getScale(), SpriteEffects.None, 0);
                counter++;

            }
        }



        public virtual void SetAdRectangle()
        {

        }


        /// <summary>
        /// called to update the game logic as the game time passes
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void UpdateConfiguration()
        {

        }
        /// <summary>
        /// to unload the content
        /// </summary>
        public virtual void UnloadContent()
        {
            
        }

        /// <summary>
        /// loads an asset through the screen manager's content manager
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="assetsName"></param>
        /// <returns></returns>
        public T LoadAsset<T>(string assetsName)
        {
            return screenManager.screenManagerContent.Load<T>(assetsName);
        }
        /// <summary>
        /// Loads through the given manager's content instead of this screen's, so it does not need
        /// screenManager to be assigned.
        /// </summary>
        public T LoadAsset<T>(string assetsName,ScreenManager screenManager)
        {
            return  screenManager.screenManagerContent.Load<T>(assetsName);
        }

        /// <summary>
        /// Overwrites the shared static rect and returns a copy of it.
        /// </summary>
        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }
        
        public Vector2 Vector2(float x,float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;

        }

        /// <summary>
        /// The components are stored exactly as given; the result is a copy of the shared color.
        /// </summary>
        public Color ColorUpdate(byte R, byte G, byte B, byte A)
        {
            _color.R = R;
            _color.G = G;
            _color.B = B;
            _color.A = A;
            return _color;
        }


    }
}
