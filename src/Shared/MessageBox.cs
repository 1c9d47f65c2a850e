/*
 * Shows a panel over a darkened screen with three square buttons; the panel slides in from above
 * when shown and slides out after a press, and only then is the chosen action run. A tap records
 * clickedButton and press flags, UpdateScale grows that button by up to 4 pixels per side and
 * shrinks it back, and when it returns to 0 the exit tween starts. Update waits for the panel to
 * reach y 850 and then calls DoButtonAction. Drawing and hit tests both add the tweened vertical
 * location, so the buttons move with the panel.
 */
using Microsoft.Xna.Framework;
using Android.App;
using Android.Net;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Toy_Blast;

namespace Shared
{
    class MessageBox : GameScreen
    {
        private const int massageBox_Width = 470;
        private const int massageBox_Height = 532;
        private readonly int massageBoxBorderLine = 30;
        private readonly int Buttons_InnerGap = 30;
        private readonly int offsetForInnerText = 6;
        private readonly float innerTextsScaling = 0.8f;
        private readonly Texture2D[] Button = new Texture2D[2];
        private int Outer_gap;
        private int numberOfButton = 0;

        private int[] button = new int[3] { 13, 12, 14 };
        /// <summary>
        /// How many pixels each button's drawn square grows on every side, from 0 to 4.
        /// </summary>
        public int[] _scale = new int[3];
        /// <summary>
        /// Index of the pressed button, or -1 when none; it stays set until the exit tween ends,
        /// which blocks new taps during the animation.
        /// </summary>
        private int clickedButton = 0;
        public bool[] isClick = new bool[3];
        public massageState drawMassageOn;
        public Texture2D massageBoxImage;
        private bool isPauseScreen;
        public static int leftGap;

        private static MessageBox massageBox;
        private bool canDetectTouch;
        public bool isButtonClicked;
        private TweenAccesors.TweenObject _tweenObject;
        /// <summary>
        /// Language picks the text scale and inner offsets; the readonly fields can be reassigned
        /// because this is the constructor.
        /// </summary>
        private MessageBox()
        {
            isBottomAddAvailable = true;
            isTopAddAvailable = false;
            isServerAddAvailable = true;
            myGestureType = GestureType.Tap;
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    massageBoxBorderLine = 30;
                    Buttons_InnerGap = 25;
                    offsetForInnerText = 6;
                    innerTextsScaling = 0.8f;
                    Text_Scaling = 0.75f;
                    break;
                case ScreenManager.Language.NonEnglish:
                    massageBoxBorderLine = 30;
                    Buttons_InnerGap = 25;
                    offsetForInnerText = 0;
                    innerTextsScaling = 0.8f;
                    Text_Scaling = 0.6f;
                    break;
            }
        }

        /// <summary>
        /// Created lazily on first access and reused afterwards.
        /// </summary>
        public static MessageBox Instance
        {
            get
            {
                if (massageBox == null)
                {
                    massageBox = new MessageBox();
                }
                return massageBox;
            }
        }


        public override void Initialize()
        {
            _tweenObject = new TweenAccesors.TweenObject();
            numberOfButton = 3;
            base.Initialize();
        }
          
        /// <summary>
        /// Clears the press state and restarts the slide-in: the panel starts 600 pixels above its
        /// resting place and moves with an ease-out-back curve.
        /// </summary>
        public override void ReInitialize()
        {
            for (int i = 0; i < isClick.Length; i++)
            {
                isClick[i] = false;
                _scale[i] = 0;
            }
            isButtonClicked = false;
            leftGap = Device_Width;
            clickedButton = -1;
            _tweenObject.Equation = TweenEngine.TweenEquations.easeOutBack;
            _tweenObject.Location = Vector2(0, -600);
            screenManager.UpdateTweenTarget(_tweenObject, 1, 1, 0);
            base.ReInitialize();
        }
        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void SetAdRectangle()
        {
            // Reserves an 80-pixel-high strip along the top of the screen for the ad provider.
            screenManager.adProviderRectangle = Rectangle(0, 0, Device_Width, 80);
            base.SetAdRectangle();
        }

        public override void Draw(GameTime gameTime)
        {
            // A 70% black overlay dims whatever is drawn behind.
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);

            spriteBatch.Draw(GamePlay.Instance.SpriteArray[7], (Vector2(Device_Width / 2, Device_Height / 2))+_tweenObject.Location, null, Color.White, 0, Vector2(GamePlay.Instance.SpriteArray[7].Width / 2, GamePlay.Instance.SpriteArray[7].Height / 2), 1, SpriteEffects.None, 0);
            for (int i = 0; i < 3; i++)
            {
                // Each button is a 110 square at x 55, 185 or 315; growing by _scale moves the
                // corner up-left by _scale and adds twice that to the size, so it grows evenly
                // about its center, e.g. _scale 4 gives a 118 square at x 51.
                spriteBatch.Draw(GamePlay.Instance._assets[31 + i], Rectangle(55 + i * 130 - _scale[i], 360 + (int)_tweenObject.Location.Y - _scale[i], 110 + 2 * _scale[i], 110 + 2 * _scale[i]), Color.White);
            }
            spriteBatch.Draw(GamePlay.Instance.SpriteArray[6], Vector2((Device_Width - GamePlay.Instance.SpriteArray[6].Width) / 2, 230) + _tweenObject.Location, Color.White);
            base.Draw(gameTime);

        }

        public override void Update(GameTime gameTime)
        {
            // Exact equality with 850 relies on the exit tween started in UpdateScale ending at
            // that value; the tween is then stopped and the action runs once because clickedButton
            // is reset to -1.
            if (_tweenObject.Location.Y == 850)
            {
                screenManager.tweenManager.killTarget(_tweenObject);
                DoButtonAction(clickedButton);
                clickedButton = -1;
            }
            UpdateScale();
            // A tap over the ad area ends the loop and leaves later gestures queued.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Tap)
                {
                    if(screenManager.isClickOnAdd())
                        break;
                    // Hit rectangles are the unscaled squares, and the first one hit wins.
                    if (!isButtonClicked && clickedButton == -1)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (screenManager.checkPoints(Rectangle(55 + i * 130, 360 + (int)_tweenObject.Location.Y, 110, 110)))
                            {
                                AudioManager.PlaySound("click");
                                isButtonClicked = true;
                                isClick[i] = true;
                                clickedButton = i;
                                break;
                            }
                        }
                    }
                }
            }

           
            base.Update(gameTime);
        }

        /// <summary>
        /// Animates a press: the pressed button grows one step per call up to 4, then shrinks back
        /// to 0, which takes four calls up and four down. When the clicked button reaches 0 and
        /// screenNumber is 0, it starts the exit tween toward 850 with an elastic curve.
        /// </summary>
        public void UpdateScale(int screenNumber = 0)
        {
            if (isButtonClicked)
            {
                for (int i = 0; i < isClick.Length; i++)
                {
                    if (isClick[i])
                    {
                        if (_scale[i] + 1 < 4)
                        {
                            _scale[i]++;
                        }
                        else
                        {
                            _scale[i] = 4;
                            isClick[i] = false;
                            
                        }
                    }
                    else
                    {
                        if (_scale[i] - 1 > 0)
                        {
                            _scale[i]--;
                        }
                        else
                        {
                            _scale[i] = 0;
                            if (screenNumber == 0 && i == clickedButton)
                            {
                                isButtonClicked = false;
                                screenManager.tweenManager.killTarget(_tweenObject);
                                _tweenObject.Equation=TweenEngine.TweenEquations.easeInOutElastic;
                                _tweenObject.Location = Vector2(0,0);
                                screenManager.UpdateTweenTarget(_tweenObject,1,1,850);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 2 and 1 both call swapScreen, and 1 also reinitializes GamePlay; 0 opens LevelPage; -1
        /// or any other value does nothing.
        /// </summary>
        public void DoButtonAction(int buttonNumber)
        {
            switch (buttonNumber)
            {
                case 2:
                    screenManager.swapScreen();
                    break;
                case 1:
                    screenManager.swapScreen();
                    GamePlay.Instance.ReInitialize();
                    break;
                case 0: //Level Menu page
                    screenManager.setCurrentScreen(LevelPage.Instance);
                    break;
            }
        }
    }
}
