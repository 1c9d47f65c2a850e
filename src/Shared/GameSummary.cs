/*
 * Shows the end-of-level panel as a dimmed overlay, drawing either the level-complete or the
 * level-failed layout from the static isLevelComplete flag and reading the level number, score and
 * targets from GamePlay. ReInitialize resets the click state, slides the panel in through the
 * shared tween object and, after a completed level, loads the stars, scores and coins. Update
 * enables taps once the tween's X is exactly 0. A tapped button runs a short press animation in
 * UpdateScale, then a second tween. The chosen navigation happens only when X equals exactly 600.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared;
using Toy_Blast;
using Microsoft.Xna.Framework.Input.Touch;
using DBHelper;
using TweenAccesors;
using TweenEngine;

#endregion

namespace Shared
{
    internal sealed class GameSummary : GameScreen
    {
        private Color color = Color.Black;
        public Texture2D gameSummaryImage;
        private Vector2 diff = new Vector2(0, 0);
        /// <summary>
        /// Vertical base for the score line, set once in the private constructor from the language:
        /// 140 for English, 147 otherwise, so the text lands at y 360 or 367 after adding 210 and
        /// the 10-pixel orientation gap.
        /// </summary>
        private int Initial_YGap;
        /// <summary>
        /// Latches after the first accepted button tap so later taps are ignored until ReInitialize
        /// clears it.
        /// </summary>
        private bool IsHomeNextClicked = false;
        private bool isScreenMove = false;
        public static int starNumber = 1;
        public static bool isLevelComplete = false;
        private static GameSummary gameSummary;
        /// <summary>
        /// Stays false while the panel is sliding in; Update sets it once the tween's X reaches
        /// exactly 0.
        /// </summary>
        private bool canDetectTouch = false;
        public Texture2D effect;
        /// <summary>
        /// Exactly three stars; Draw and Update touch only the first starCount of them, so
        /// starCount must stay between 0 and 3.
        /// </summary>
        private Star[] _stars = new Star[3];
        private TweenAccesors.TweenObject _tweenObject;
        /// <summary>
        /// Per-button press state, indexed by ButtonNumber (0, 1 or 2); isClick marks the growing
        /// phase and _scale counts 0 to 4 and back.
        /// </summary>
        private int[] _scale = new int[3];
        private bool[] isClick = new bool[3];
        /// <summary>
        /// Offsets added to the star and score positions; UpdateConfiguration fixes them at 0
        /// horizontally and 10 vertically.
        /// </summary>
        private int y_extra_gap_orientation;
        private int x_extra_gap_orientation;
        public AudioEffect _coin_sound = new AudioEffect("coin", 3);
        int starCount = 0;
        int currentScore = 0;
        int best_score = 0;
        bool isStartCoins = false;
        int coinCount = 0;
        public static int coin_given = 0;
        private string tempSTR = "";


        /// <summary>
        /// Private so that the Instance property builds the only object; Initial_YGap is read from
        /// the language only here.
        /// </summary>
        private GameSummary()
        {
            myGestureType = GestureType.Tap;
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Initial_YGap = 140; break;
                case ScreenManager.Language.NonEnglish:
                    Initial_YGap = 147; break;
            }
        }
        /// <summary>
        /// Builds the screen on first access and returns the same object afterwards, so all state
        /// below persists between showings.
        /// </summary>
        public static GameSummary Instance
        {
            get
            {
                if (gameSummary == null)
                {
                    gameSummary = new GameSummary();
                }
                return gameSummary;
            }
        }
        /// <summary>
        /// Creates the tween object the whole screen offsets against and the three stars with their
        /// scale, tilt and last argument; UpdateConfiguration later moves the stars to their final
        /// positions.
        /// </summary>
        public override void Initialize()
        {
            _tweenObject = new TweenObject();
            int extra_gap = 10;
            _stars[0] = new Star(Vector2(140, 296 + extra_gap), 0.85f, MathHelper.ToRadians(-9), 1);
            _stars[1] = new Star(Vector2(238, 290 + extra_gap), 0.85f, MathHelper.ToRadians(0), 10);
            _stars[2] = new Star(Vector2(347, 296 + extra_gap), 0.85f, MathHelper.ToRadians(9), 19);
            base.Initialize();
        }
        /// <summary>
        /// Must run each time the panel is shown: it clears the previous button press and restarts
        /// the slide-in tween from X = -500.
        /// </summary>
        public override void ReInitialize()
        {
            IsHomeNextClicked = false;
           
            // Repositions the stars and kills any running tween before the fresh values below are
            // set.
            UpdateConfiguration();
            best_score = 0;
            isStartCoins = false;
            // Star, score and coin data are loaded only for a completed level; after a failed one,
            // starCount and the scores keep their earlier values.
            if (isLevelComplete)
            {
                screenManager.ShowInterstitialAd(GamePlay.levelNumber);
              
                tblStar star;
                for (int i = 0; i < _stars.Length; i++)
                {
                    // Gives each star its own pair of reset values: 1, 16, 31 and 1, 2, 3 for
                    // indexes 0 to 2.
                    _stars[i].Reset((1 + i * 15), i + 1);
                }
                DatabaseHelperClass db = new DatabaseHelperClass();
                star = db.ReadLevelInfo(GamePlay.levelNumber);
                starCount =GamePlay.starCount;
                currentScore = GamePlay.levelScore;
                // With no stored record for the level the best score stays 0.
                if (star != null)
                {
                    best_score = Convert.ToInt32(star.Score);
                }
                // Coins held before this level's reward, e.g. 250 total minus 50 given yields 200.
                coinCount = MainPage.TotalCoins - coin_given;
            }
            // Every button returns to its unpressed state, so UpdateScale does nothing until a new
            // tap.
            for (int i = 0; i < isClick.Length; i++)
            {
                isClick[i] = false;
                _scale[i] = 0;
            }
            IsButtonClicked = false;
            ButtonNumber = -1;
            isScreenMove = true;
            starNumber = 1;
            canDetectTouch = false;
            // Stops any tween still running on the object before the panel is moved off to X =
            // -500 and animated again over 500.
            screenManager.tweenManager.killTarget(_tweenObject);
            _tweenObject.Equation = TweenEquations.easeOutElastic;
            _tweenObject.Location = Vector2(-500, 0);
            screenManager.UpdateTween(_tweenObject, 0, 1f, 500);
            base.ReInitialize();
        }
        public override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// Runs the press animation for each button while a click is active. A tapped button's
        /// _scale goes 1, 2, 3, then 4, which clears its isClick. It then falls 3, 2, 1 and reaches
        /// 0 on the eighth frame. At 0 the pressed button, matched by ButtonNumber, ends the click
        /// and starts the tween that Update watches for X = 600.
        /// </summary>
        public void UpdateScale()
        {
            if (IsButtonClicked)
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
                        // Buttons that were never pressed sit at 0 and fall through to the else
                        // branch without effect unless they match ButtonNumber.
                        if (_scale[i] - 1 > 0)
                        {
                            _scale[i]--;
                        }
                        else
                        {
                            _scale[i] = 0;
                            if (i == ButtonNumber)
                            {
                                IsButtonClicked = false;
                                screenManager.tweenManager.killTarget(_tweenObject);
                                _tweenObject.Equation = TweenEquations.easeInOutElastic;
                                _tweenObject.Location = Vector2(0, 0);
                                // Starts from (0, 0); Update acts on the button only when this
                                // tween's X equals exactly 600.
                                screenManager.UpdateTween(_tweenObject, 0, 1, 600);
                            }
                        }
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Covers the whole device with black at 90 percent opacity so the game behind shows
            // faintly.
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.90f);
            switch (isLevelComplete)
            {
                case true:
                    DrawCompleteAlertScreen();
                    break;
                case false:
                    DrawFailedAlertScreen();
                    break;
            }
            base.Draw(gameTime);
        }

        public override void SetAdRectangle()
        {
            // Reserves a full-width, 80-pixel-high strip starting at y 720 for the ad provider.
            screenManager.adProviderRectangle = new Rectangle(0, 720, Device_Width, 80);
            base.SetAdRectangle();
        }

        /// <summary>
        /// Fixes the ad flags and offsets, places the ad area off screen to the left, and snaps the
        /// stars and tween back to their rest positions.
        /// </summary>
        public override void UpdateConfiguration()
        {
            isTopAddAvailable = false;
            isBottomAddAvailable = true;
            isServerAddAvailable = true;
            y_extra_gap_orientation = 10;
            x_extra_gap_orientation = 0;
            // Off-screen ad area 160 wide and 600 tall, centred vertically: on an 800-high
            // viewport it starts at y 100.
            screenManager.adProviderRectangle = new Rectangle(-300, (screenManager.GraphicsDevice.Viewport.Height - 600) / 2, 160, 600);
            
            // Stars end at (140, 307), (235, 292) and (330, 307), the middle one raised by 15.
            _stars[0].SetPosition(140 + x_extra_gap_orientation, 297 + y_extra_gap_orientation);
            _stars[1].SetPosition(235 + x_extra_gap_orientation, 282 + y_extra_gap_orientation);
            _stars[2].SetPosition(330 + x_extra_gap_orientation, 297 + y_extra_gap_orientation);
            screenManager.tweenManager.killTarget(_tweenObject);
            _tweenObject.Location = Vector2(0, 0);
            base.UpdateConfiguration();
        }
        private void DrawFailedAlertScreen()
        {
            // Panel image centred on the screen, shifted horizontally by the tween and drawn at 60
            // percent size.
            spriteBatch.Draw(GamePlay.Instance.SpriteArray[30],
                  new Vector2(_tweenObject.Location.X + Device_Width / 2, Device_Height / 2),
                  null,
                  Color.White,
                  0f,
                  new Vector2(GamePlay.Instance.SpriteArray[30].Width / 2, GamePlay.Instance.SpriteArray[30].Height / 2),
                  0.6f, SpriteEffects.None, 0f);


            string levelNumber = "" + GamePlay.levelNumber;
            DrawNumber(levelNumber, "", Vector2(290, 175) + _tweenObject.Location, 0.8f, 28);

            Vector2 pos = _tweenObject.Location;

            // Centres the row of targets at 75 pixels each using integer arithmetic: width 480
            // with 3 targets gives (480 - 225) / 2 = 127, so targets sit at x 127, 202 and 277.
            float x = (Device_Width - GamePlay.Instance._list_of_target.Count * 75) / 2;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                GamePlay.Instance._list_of_target[i].Draw(spriteBatch, Vector2(x + (i * 75), 430) + pos, 1.1f);
                // Each target gets one of two markers, chosen by whether its display count is
                // still above zero, drawn 62 pixels right and 28 pixels below the target's
                // position.
                if (GamePlay.Instance._list_of_target[i].Level_display_count > 0)
                {
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[8],
                        Vector2(x + (i * 75), 458) + Vector2(62, 0) + pos,
                        null,
                        Color.White,
                        0f,
                        new Vector2(GamePlay.Instance.SpriteArray[8].Width / 2, GamePlay.Instance.SpriteArray[8].Height / 2),
                        0.75f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[9],
                        Vector2(x + (i * 75), 458) + Vector2(62, 0) + pos,
                        null,
                        Color.White,
                        0f,
                        new Vector2(GamePlay.Instance.SpriteArray[9].Width / 2, GamePlay.Instance.SpriteArray[9].Height / 2),
                        0.75f, SpriteEffects.None, 0f);
                }
            }
        }

        private void DrawCompleteAlertScreen()
        {
            // Copies the orientation offsets for the score text; the stars already carry them from
            // UpdateConfiguration.
            int y_gap = y_extra_gap_orientation;
            int x_gap = x_extra_gap_orientation;

            spriteBatch.Draw(GamePlay.Instance._assets[23],
                new Vector2(_tweenObject.Location.X + Device_Width / 2, Device_Height / 2),
                null,
                Color.White,
                0f,
                new Vector2(GamePlay.Instance._assets[23].Width / 2, GamePlay.Instance._assets[23].Height / 2),
                0.6f, SpriteEffects.None, 0f);

            string levelNumber = "" + GamePlay.levelNumber;
            DrawNumber(levelNumber, "", Vector2(285, 198) + _tweenObject.Location, 0.8f, 28);


            // The label and the value share one line, the value 110 pixels to the right in a
            // different colour, both following the tween's X.
            spriteBatch.DrawString(gameFont, "Score :", new Vector2(_tweenObject.Location.X + 140 + x_gap, Initial_YGap + 210 + y_gap), ColorUpdate(78, 29, 15, 255), 0f, new Vector2(0, 0), 0.65f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "" + GamePlay.levelScore, new Vector2(_tweenObject.Location.X + 140 + x_gap + 110, Initial_YGap + 210 + y_gap), ColorUpdate(202, 42, 57, 255), 0f, new Vector2(0, 0), 0.65f, SpriteEffects.None, 0);


            Vector2 pos = _tweenObject.Location;

            // Same centred layout as the failed panel, placed 5 pixels lower.
            float x = (Device_Width - GamePlay.Instance._list_of_target.Count * 75) / 2;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                GamePlay.Instance._list_of_target[i].Draw(spriteBatch, Vector2(x + (i * 75), 435) + pos, 1.1f);

                if (GamePlay.Instance._list_of_target[i].Level_display_count > 0)
                {
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[8],
                        Vector2(x + (i * 75), 463) + Vector2(62, 0) + pos,
                        null,
                        Color.White,
                        0f,
                        new Vector2(GamePlay.Instance.SpriteArray[8].Width / 2, GamePlay.Instance.SpriteArray[8].Height / 2),
                        0.75f, SpriteEffects.None, 0f);
                }
                else
                {
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[9],
                        Vector2(x + (i * 75), 463) + Vector2(62, 0) + pos,
                        null,
                        Color.White,
                        0f,
                        new Vector2(GamePlay.Instance.SpriteArray[9].Width / 2, GamePlay.Instance.SpriteArray[9].Height / 2),
                        0.75f, SpriteEffects.None, 0f);
                }
            }
            // Only earned stars are drawn, all offset by the tween so they slide with the panel.
            for (int i = 0; i < starCount; i++)
            {
                _stars[i].Draw(spriteBatch, _tweenObject.Location);
            }
        }

        /// <summary>
        /// Each frame unlocks touch once the panel has settled, animates earned stars, steps the
        /// button press animation, performs the navigation for the chosen button and finally reads
        /// taps.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (isLevelComplete)
            {
                // Exact float comparison: stars move and taps unlock only when the tween's X is
                // precisely 0.
                if (_tweenObject.Location.X == 0)
                {
                    canDetectTouch = true;
                    for (int i = 0; i < starCount; i++)
                    {
                        _stars[i].Movement(gameTime);
                    }
                }
            }
            else
            {
                if (_tweenObject.Location.X == 0)
                {
                    canDetectTouch = true;
                }
            }
            UpdateScale();
            // ButtonNumber 0 leads to the level page, 2 to the level page with stars set, and 1
            // replays the current level.
            if (_tweenObject.Location.X == 600)
            {
                switch (ButtonNumber)
                {
                    case 0:
                        {
                            ButtonNumber = -1;
                            IsHomeNextClicked = true;
                            screenManager.setCurrentScreen(LevelPage.Instance, false, false);
                            break;
                        }
                    // Swaps screens, opens the level page and passes the coins given and the level
                    // number for the star display.
                    case 2:
                        {
                            IsHomeNextClicked = true;
                            ButtonNumber = -1;
                            screenManager.swapScreen();
                            screenManager.setCurrentScreen(LevelPage.Instance, false, false);
                            LevelPage.Instance.InitializeStar(coin_given,GamePlay.levelNumber);
                            // Opens the feedback prompt on every twentieth level, such as 20 or
                            // 40, while the third setting entry is 0.
                            if (MainPage.settingArray[2] == 0 && GamePlay.levelNumber % 20 == 0)
                                Shared.Helpers.FeedbackHelper.Default.Initialise(screenManager, true);
                        }; break;
                    // Rebuilds the same level: targets are cleared first so Initialize starts
                    // without the old ones, then the level data is reloaded.
                    case 1:
                        {
                            ButtonNumber = -1;
                            IsHomeNextClicked = true;
                            ScreenManager.can_load_reward_video = true;
                            screenManager.swapScreen();
                            GamePlay.Instance._list_of_target.Clear();
                            GamePlay.Instance.Initialize();
                            GamePlay.Instance.ReinitializeForLevelPage();
                            // levelNumber is 1-based, so level 5 reads valid_levels[4].
                            LevelMatrix.Instance.Level(GamePlay.Instance.valid_levels[GamePlay.levelNumber - 1], GamePlay.Instance.ReadLevel(GamePlay.Instance.valid_levels[GamePlay.levelNumber - 1]));
                            GamePlay.Instance.ReInitialize();
                        }; break;
                }
            }
            // Drains the queued gestures this frame; only taps count, and only after the panel has
            // settled.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap && canDetectTouch)
                {               
                    // A tap on the ad area leaves the loop, and any remaining queued gestures wait
                    // for the next frame.
                    if (screenManager.isClickOnAdd())
                        break;

                    if (isLevelComplete)
                    {
                        if (!IsHomeNextClicked)
                        {
                            // Centred 250x70 button at y 550; every hit area is shifted by the
                            // tween's X so it follows the panel.
                            if (screenManager.checkPoints(Rectangle((Device_Width - 250) / 2 + (int)_tweenObject.Location.X, 550, 250, 70)))
                            {
                                // Clears each star's effect before the panel leaves; the 60x60
                                // area at (385, 135) does the same and selects button 0.
                                foreach (Star item in _stars)
                                {
                                    item.star_effect = null;
                                }
                                AudioManager.PlaySound("click");
                                isScreenMove = false;
                                ButtonNumber = 2;
                                isClick[2] = true;
                                IsButtonClicked = true;
                                IsHomeNextClicked = true;
                            }
                            else if (screenManager.checkPoints(Rectangle(385 + (int)_tweenObject.Location.X, 135, 60, 60)))
                            {
                                foreach (Star item in _stars)
                                {
                                    item.star_effect = null;
                                }
                                AudioManager.PlaySound("click");
                                isScreenMove = false;
                                ButtonNumber = 0;
                                isClick[0] = true;
                                IsButtonClicked = true;
                                IsHomeNextClicked = true;
                            }
                        }
                    }
                    else
                    {
                        if (!IsHomeNextClicked)
                        {

                            // On the failed panel the 60x60 area at (385, 125) selects button 0
                            // and the centred 260x90 area at y 557 selects button 1.
                            if (screenManager.checkPoints(Rectangle(385 + (int)_tweenObject.Location.X, 125, 60, 60)))
                            {

                                AudioManager.PlaySound("click");
                                isScreenMove = false;
                                ButtonNumber = 0;
                                isClick[0] = true;
                                IsButtonClicked = true;
                                IsHomeNextClicked = true;
                            }
                            else if (screenManager.checkPoints(Rectangle((Device_Width - 260) / 2 + (int)_tweenObject.Location.X, 557, 260, 90)))
                            {      
                                AudioManager.PlaySound("click");
                                isScreenMove = false;
                                ButtonNumber = 1;
                                isClick[1] = true;
                                IsButtonClicked = true;
                                IsHomeNextClicked = true;
                            }
                        }
                    }
                }
            }
            // Base update runs after the taps are read.
            base.Update(gameTime);
        }
    }
}
