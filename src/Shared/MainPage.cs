/*
 * Runs the game's title screen: it draws a background, a Spine logo, a pulsing play button and a
 * row of review, sound and music buttons, and turns taps on them into a pending button number that
 * the next Update acts on. It also keeps the player's saved progress in static and singleton
 * fields. GetCScoreList fills that progress from database rows read through DBHelper, spreading
 * the same generic columns of several tblScore rows over settings, power counts and LevelPage or
 * GamePlay flags. The store and update helpers write changes back through new DatabaseHelperClass
 * instances. ReInitialize must run before Update, since it creates the logo and the onComplete
 * object that Update uses.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared.Helpers;
using System.Linq;
using Android.Gms.Ads;
using Toy_Blast;
using Toy_Blast.Code_Files;
using TweenEngine;

namespace Shared
{
    /// <summary>
    /// Used as a singleton through Instance; the private constructor means no second copy can be
    /// made elsewhere.
    /// </summary>
    class MainPage : GameScreen
    {

        /// <summary>
        /// Slots 0 and 1 are the sound button images for settingArray[0] values 0 and 1, slots 2
        /// and 3 the music button images for settingArray[1], and slot 4 the play button image.
        /// </summary>
        public Texture2D[] _texture = new Texture2D[5];
        private int About_HelpImageButton_Width;

        private const int Buttons_gap = 17;
        private int buttonGap;
        private const int numberOfButton = 1;
        private int X_gap;
        /// <summary>
        /// Vertical base for the play button; UpdateConfiguration overwrites it with 400 before
        /// ReInitialize places the button at Y_gap + 120.
        /// </summary>
        private int Y_gap = 225;
        private int x_for_other_button;
        /// <summary>
        /// Shared top edge of the review, sound and music buttons; Draw and the hit tests in Update
        /// must use the same row and x offsets so taps match what is shown.
        /// </summary>
        private float y_for_other_button;
        public Texture2D button;
        private Texture2D logo_text;
        public static int LevelNumber;
        /// <summary>
        /// Settings from the first mode row: [0] sound and [1] music (0 on, 1 off, as in Sound),
        /// [2] Review, [3] Launch and [4] Language, which falls back to -1 when empty.
        /// </summary>
        public static int[] settingArray = new int[5];
        public static int TotalCoins;
        public static int TotalScoreUpdate;
        public static bool isSettingButton;
        /// <summary>
        /// Play button whose position, scale, rotation and color are driven by the tween manager;
        /// Draw reads them every frame and draws the image around its center.
        /// </summary>
        private TweenAccesors.TweenTexture2D _play_button;


        private Color AllColor;

        public Texture2D textBackground;
        /// <summary>
        /// Best stars per level, indexed by level number minus one, so level 1 is slot 0 and the
        /// 1200 slots cover levels 1 to 1200.
        /// </summary>
        public int[] adventure_starList_ = new int[1200];
        private static MainPage mainPage;
        /// <summary>
        /// Five power counts filled from the second mode row by AssignToyBlastValues, or zeroed
        /// when there is no saved data.
        /// </summary>
        public static int[] _power_count = new int[5];
        /// <summary>
        /// Best score per level, with the same level-minus-one indexing as adventure_starList_.
        /// </summary>
        public int[] score_list = new int[1200];
        public static Random ran = new Random();

        private int buttonNumber;
        private bool initialize_spine;
        private SpineAnimation logo;
        /// <summary>
        /// Values kept in settingArray[0] and [1]; the database stores them as the strings "0" and
        /// "1".
        /// </summary>
        private enum Sound { On = 0, Off = 1 };
        /// <summary>
        /// Callback given to the pulse timeline; Update polls its is_finished flag to start the
        /// next cycle.
        /// </summary>
        private OnComplete onComplete;

        /// <summary>
        /// Non-English text gets a smaller text scale, and the bottom ad slot is turned off for
        /// this screen.
        /// </summary>
        private MainPage()
        {
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Text_Scaling = 0.9f;
                    break;
                case ScreenManager.Language.NonEnglish:
                    Text_Scaling = 0.7f;
                    break;
            }

            myGestureType = GestureType.Tap;
            isBottomAddAvailable = false;
        }

        /// <summary>
        /// Created on first access and then reused, so every static helper below that goes through
        /// Instance works on the same arrays.
        /// </summary>
        public static MainPage Instance
        {
            get
            {
                if (mainPage == null)
                {
                    mainPage = new MainPage();
                }
                return mainPage;
            }
        }

        public static void ResetGame()
        {
        }

        /// <summary>
        /// Draws back to front: background, logo centered at y 300, the three small buttons on one
        /// row, then the play button last so it stays on top as it scales.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(textBackground, Rectangle(0, 0, Device_Width, Device_Height), Color.White);


            logo.Draw(spriteBatch, screenManager, Vector2(Device_Width / 2, 300));

            spriteBatch.Draw(LevelPage.Instance._textures[1], Vector2(230 - x_for_other_button, y_for_other_button), Color.White);
            // The sound texture slot is settingArray[0] itself, so toggling the setting swaps the
            // image on the next frame; a value of 1 draws _texture[1].
            spriteBatch.Draw(Instance._texture[settingArray[0]], Vector2(310 - x_for_other_button, y_for_other_button), Color.White);
            // Music uses slots 2 and 3: a value of 0 gives index 2 and a value of 1 gives index 3.
            spriteBatch.Draw(Instance._texture[(2 + settingArray[1])], Vector2(390 - x_for_other_button, y_for_other_button), Color.White);

            // The origin is half the image size, so the tweened position is the button's center
            // and scaling grows it evenly about that point; Update's hit rectangle subtracts the
            // same half sizes.
            spriteBatch.Draw(_play_button._image, _play_button.getPosition(), null, _play_button.getColor(), _play_button.getRotation(), Vector2(_play_button._image.Width / 2, _play_button._image.Height / 2), _play_button.getScale(), SpriteEffects.None, 0f);

            base.Draw(gameTime);
        }


        /// <summary>
        /// Wraps _texture[4] in the tween object, so that texture must already be set when
        /// Initialize runs; the starting center is the middle of the screen until ReInitialize
        /// moves it.
        /// </summary>
        public override void Initialize()
        {
            AllColor = new Color(255, 243, 0);
            TotalScoreUpdate = 0;
            _play_button = new TweenAccesors.TweenTexture2D(_texture[4], Vector2(Device_Width / 2, Device_Height / 2), new Vector2(1.0f, 1.0f), 0, Color.White);
            base.Initialize();
        }

        public override void LoadContent()
        {
            textBackground = LoadAsset<Texture2D>("mainPageBackGround");
            logo_text = LoadAsset<Texture2D>("XML_Asset\\logo2");


            base.LoadContent();
        }

        /// <summary>
        /// Runs each time the screen is shown: it restarts the title music, rebuilds the logo
        /// animation, resets the play button and its pulse, and drops LevelPage from the screen
        /// list.
        /// </summary>
        public override void ReInitialize()
        {
            AudioManager.PlayMusic("music", true);
            isSettingButton = true;

            X_gap = (Device_Width - Button_Width) / 2;
            About_HelpImageButton_Width = 80;
            buttonGap = 20;

            GamePlay.isGameSummaryPage = false;
            GetTotalScore();
            buttonNumber = 0;

            // A new logo is built each visit; because initialize_spine is cleared here, Update
            // starts its first animation on the next frame.
            logo = new SpineAnimation("logo", false);
            logo.Initialize(false);
            initialize_spine = false;

            // Must come before setPosition because it sets Y_gap to 400, which puts the play
            // button's center at y 520.
            UpdateConfiguration();
            // The index is looked up now and LevelPage is removed only at the end of the method;
            // -1 means it is not in the list.
            int index = ScreenManager.gameScreens.IndexOf(LevelPage.Instance);
            // Stops any pulse left from an earlier visit so two timelines never drive the scale at
            // once, then resets the scale to 1.
            screenManager.tweenManager.killTarget(_play_button);
            _play_button.setPosition(Device_Width / 2, Y_gap + 120);
            _play_button.setScale(1, 1);
            // A fresh callback object, so a finished flag left from an earlier visit cannot start
            // an extra timeline.
            onComplete = new OnComplete();
            // One pulse cycle: a scale tween of duration 1 to (0.93, 1.07), then another to (1.07,
            // 0.93); Update starts the next cycle when onComplete reports that this one finished.
            Timeline.createSequence().beginSequence()
                .push(Tween.to(_play_button, (int)TweenAccessors.Texture2D.SCALE, 1).target(.93f, 1.07f).ease(TweenEngine.TweenEquations.easeNone))
                .push(Tween.to(_play_button, (int)TweenAccessors.Texture2D.SCALE, 1).target(1.07f, 0.93f).ease(TweenEngine.TweenEquations.easeNone))
                .end().start(screenManager.tweenManager).setCallback(onComplete);
            if (index != -1)
                ScreenManager.gameScreens.RemoveAt(index);

            base.ReInitialize();
        }

        /// <summary>
        /// Each frame it handles a pending update popup, the logo and the pulse, then acts on a
        /// press recorded in an earlier frame, and only after that reads new taps, so a tap takes
        /// effect one Update later.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (ScreenManager.isNewVersionAvailable)
            {
                // The flag is cleared before showing so the dialog appears once each time the flag
                // is set.
                ScreenManager.isNewVersionAvailable = false;
                NewVersionPopUp();
            }

            if (!initialize_spine)
            {
                initialize_spine = true;
                logo.SetAnimation(0, false);
            }

            // Starting a new timeline whenever the last one finishes keeps the pulse looping for
            // as long as this screen updates.
            if (onComplete.is_finished)
            {
                onComplete.is_finished = false;
                Timeline.createSequence().beginSequence()
               .push(Tween.to(_play_button, (int)TweenAccessors.Texture2D.SCALE, 1).target(.93f, 1.07f).ease(TweenEngine.TweenEquations.easeNone))
               .push(Tween.to(_play_button, (int)TweenAccessors.Texture2D.SCALE, 1).target(1.07f, 0.93f).ease(TweenEngine.TweenEquations.easeNone))
               .end().start(screenManager.tweenManager).setCallback(onComplete);

            }
            logo.UpdateSlow(gameTime);
            // Acts on the press stored by the gesture loop in an earlier frame; clearing the flag
            // first lets new taps register again.
            if (IsButtonClicked)
            {
                IsButtonClicked = false;
                UpdateButtons(ButtonNumber);
            }
            // Each gesture is read and consumed; a tap over the ad area or a hit on one of the
            // small buttons ends the loop, leaving later gestures queued for the next frame.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();

                if (!screenManager.isClickOnAdd())
                {
                    // Once a press is pending, further queued gestures are read and dropped
                    // without any hit test.
                    if (!IsButtonClicked)
                    {
                        // numberOfButton is 1, so only i = 0 runs, and a hit on the play button
                        // rectangle records ButtonNumber 0.
                        for (int i = 0; i < numberOfButton; i++)
                        {
                            // The rectangle starts half an image left of and above the tweened
                            // center, matching how Draw places the button, and uses the unscaled
                            // image size.
                            if (screenManager.checkPoints(new Rectangle((int)(_play_button.getPosition().X - _play_button._image.Width / 2), (int)(_play_button.getPosition().Y - _play_button._image.Height / 2), _play_button._image.Width, _play_button._image.Height)))
                            {
                                switch (i)
                                {
                                    case 0:
                                        IsButtonClicked = true;
                                        ButtonNumber = 0;
                                        AudioManager.PlaySound("click");
                                        break;
                                    case 1:
                                        IsButtonClicked = true;
                                        ButtonNumber = 2;
                                        AudioManager.PlaySound("click");
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }

                        // The review button uses LevelPage's texture 1 both for drawing and for
                        // its hit size; a press records ButtonNumber 1.
                        if (screenManager.checkPoints(new Vector2(230 - x_for_other_button, y_for_other_button), LevelPage.Instance._textures[1].Width, LevelPage.Instance._textures[1].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 1;
                            AudioManager.PlaySound("click");
                            break;
                        }

                        // The hit size comes from the sound texture currently shown; a press
                        // records ButtonNumber 5.
                        if (screenManager.checkPoints(new Vector2(310 - x_for_other_button, y_for_other_button), _texture[settingArray[0]].Width, _texture[settingArray[0]].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 5;
                            AudioManager.PlaySound("click");
                            break;
                        } //!sound

                        // The music button is sized from the current music texture; a press
                        // records ButtonNumber 6.
                        if (screenManager.checkPoints(new Vector2(390 - x_for_other_button, y_for_other_button), _texture[(2 + settingArray[1])].Width, _texture[2 + settingArray[1]].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 6;
                            AudioManager.PlaySound("click");
                            break;
                        } //!music  
                    }
                    if (!TouchPanel.IsGestureAvailable)
                        break;
                }
                else
                    break;


            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Fixed layout: play button base 400 and the small button row at y 690 with no horizontal
        /// offset, so those buttons sit at x 230, 310 and 390.
        /// </summary>
        public override void UpdateConfiguration()
        {
            Y_gap = 400;
            y_for_other_button = 690f;
            x_for_other_button = 0;
            base.UpdateConfiguration();
        }

        public void drawButtonsAndTexts()
        {
            Texture2D tx = _texture[4];
            for (int i = 0; i < numberOfButton; i++)
            {
            }
        }

        /// <summary>
        /// Writes one power's new value together with the coin total, both sent as decimal strings;
        /// for example 3 and 120 become "3" and "120".
        /// </summary>
        public static void UpdateDatabaseInfo(int power, int updatedValue, int id, int coins)
        {
            try
            {
                DBHelper.DatabaseHelperClass db_helper = new DBHelper.DatabaseHelperClass();
                db_helper.UpdatePowerInfo(power, id, Convert.ToString(updatedValue), Convert.ToString(coins));
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Writes a single settings value by column number, as UpdateButtons does with 0 for sound
        /// and 1 for music.
        /// </summary>
        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            try
            {
                DBHelper.DatabaseHelperClass db_helper = new DBHelper.DatabaseHelperClass();
                db_helper.UpdateInfo(infoToUpdate, updatedValue);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Carries out the press recorded in Update: 0 plays, 1 opens the review flow, 2 also opens
        /// LevelPage, 5 toggles sound and 6 toggles music; other numbers do nothing.
        /// </summary>
        public void UpdateButtons(int buttonNumber)
        {
            switch (buttonNumber)
            {
                case 0: //Play
                    // The pulse tween is stopped before leaving; ReInitialize starts a new one
                    // when the screen is shown again.
                    screenManager.tweenManager.killTarget(_play_button);
                    AudioManager.PlayMusic("bg", true);
                    screenManager.setCurrentScreen(LevelPage.Instance);
                    break;
                case 2: //Level
                    screenManager.tweenManager.killTarget(_play_button);
                    screenManager.setCurrentScreen(LevelPage.Instance);
                    break;
                case 1: //Review
                    FeedbackHelper.Default.Review();
                    break;
                case 5://Sound
                    // The saved value and the in-memory one flip together: from On (0) it stores
                    // "1" and sets Off, from Off it stores "0" and sets On; any other value leaves
                    // both unchanged.
                    switch (settingArray[0])
                    {
                        case (int)Sound.On:
                            UpdateInfo(0, "1");
                            settingArray[0] = (int)Sound.Off;
                            break;
                        case (int)Sound.Off:
                            UpdateInfo(0, "0");
                            settingArray[0] = (int)Sound.On;
                            break;
                    }
                    break;
                case 6://music
                    // Same flip as sound, but it also stops the music when turning off and starts
                    // the "bg" track when turning on.
                    switch (settingArray[1])
                    {
                        case (int)Sound.On:
                            UpdateInfo(1, "1");
                            settingArray[1] = (int)Sound.Off;
                            AudioManager.StopMusic();
                            break;
                        case (int)Sound.Off:
                            UpdateInfo(1, "0");
                            settingArray[1] = (int)Sound.On;
                            AudioManager.PlayMusic("bg", true);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads all saved progress: it zeroes both per-level arrays, reads the mode rows and the
        /// level rows, and spreads them over settings, coins, ads, powers and LevelPage or GamePlay
        /// state.
        /// </summary>
        public static void GetCScoreList()
        {
            // Clearing first means a level with no stored row reads as 0 stars and a score of 0.
            for (int i = 0; i < Instance.adventure_starList_.Length; i++)
            {
                Instance.adventure_starList_[i] = 0;
                Instance.score_list[i] = 0;
            }
            DBHelper.DatabaseHelperClass db = new DBHelper.DatabaseHelperClass();

            var lst = db.ReadModeInformation();
            var star_list_coll = db.ReadLevelInformation();
            // Row 0 holds the reached level and the settings; empty fields fall back to 0, except
            // Language, which falls back to -1.
            if (lst.Count > 0)
            {
                LevelNumber = Convert.ToInt32(lst[0].Level);
                if(lst[0].Sound!="")
                    settingArray[0] = Convert.ToInt32(lst[0].Sound);
                else
                    settingArray[0] = 0;

                if(lst[0].Music!="")
                    settingArray[1] = Convert.ToInt32(lst[0].Music);
                else
                    settingArray[1] =0;
                if(lst[0].Review!="")
                    settingArray[2] = Convert.ToInt32(lst[0].Review);
                else
                    settingArray[2] = 0;

                if(lst[0].Launch!="")
                    settingArray[3] = Convert.ToInt32(lst[0].Launch);
                else
                    settingArray[3] = 0;
                if(lst[0].Language!="")
                    settingArray[4] = Convert.ToInt32(lst[0].Language);
                else
                    settingArray[4] = -1;

                // Row 0's TotalCoin field acts as a flag here: "1" turns ads off and any other
                // value turns them on.
                if (lst[0].TotalCoin == "1")
                {
                    AdManager.is_enable_ads = false;
                }
                else
                {
                    AdManager.is_enable_ads = true;
                }
                
                // Later rows map by position: 1 to coins and powers, 2 to LevelPage powers, 3 to
                // GamePlay power flags, 4 to LevelPage rewards. With four rows the reward row is
                // not read and a new tblScore built from "1" is inserted; with five rows all are
                // read; any other count reads only row 0.
                if (lst.Count == 4)
                {
                    AssignToyBlastValues(lst[1]);
                    AssignLevelPagePower(lst[2]);
                    AssignGamePowerStatus(lst[3]);
                    db.Insert(new DBHelper.tblScore("1"));
                }
                else if (lst.Count == 5)
                {
                    AssignToyBlastValues(lst[1]);
                    AssignLevelPagePower(lst[2]);
                    AssignGamePowerStatus(lst[3]);
                    AssignLevelPageRewards(lst[4]);
                }
            }
            else
            {
                // No saved data: start at level 1 with no coins, default settings and no powers.
                LevelNumber = 1;
                TotalCoins = 0;
                settingArray[0] = 0;
                settingArray[1] = 0;
                settingArray[2] = 0;
                settingArray[3] = 0;
                settingArray[4] = -1;
                _power_count[0] = 0;
                _power_count[1] = 0;
                _power_count[2] = 0;
                _power_count[3] = 0;
                _power_count[4] = 0;
            }


            // Non-empty values are stored at the row's Level minus one, so Level must be 1 to
            // 1200; for example Level "3" with Star "2" sets slot 2 to 2. An empty Star or Score
            // instead zeroes slot i, the row's position in the list.
            if (star_list_coll.Count > 0)
            {
                for (int i = 0; i < star_list_coll.Count; i++)
                {
                    if (star_list_coll[i].Star == "")
                    {
                        Instance.adventure_starList_[i] = 0;
                    }
                    else
                    {
                        Instance.adventure_starList_[(Convert.ToInt32(star_list_coll[i].Level) - 1)] = Convert.ToInt32(star_list_coll[i].Star);
                    }
                    if (star_list_coll[i].Score == "")
                    {
                        Instance.score_list[i] = 0;
                    }
                    else
                    {
                        Instance.score_list[(Convert.ToInt32(star_list_coll[i].Level) - 1)] = Convert.ToInt32(star_list_coll[i].Score);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the five GamePlay power flags from one row: Language, Launch, Music, Review and
        /// Sound map to slots 0 to 4, where "0" or empty means false and any other text means true.
        /// </summary>
        private static void AssignGamePowerStatus(DBHelper.tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                if (tblScore.Language == "0")
                {
                    GamePlay.Instance.is_power_active[0] = false;
                }
                else
                {
                    GamePlay.Instance.is_power_active[0] = true;
                }
            }
            else
            {
                GamePlay.Instance.is_power_active[0] = false;
            }

            if (tblScore.Launch != "")
            {
                if (tblScore.Launch == "0")
                {
                    GamePlay.Instance.is_power_active[1] = false;
                }
                else
                {
                    GamePlay.Instance.is_power_active[1] = true;
                }
            }
            else
            {
                GamePlay.Instance.is_power_active[1] = false;
            }

            if (tblScore.Music != "")
            {
                if (tblScore.Music == "0")
                {
                    GamePlay.Instance.is_power_active[2] = false;
                }
                else
                {
                    GamePlay.Instance.is_power_active[2] = true;
                }
            }
            else
            {
                GamePlay.Instance.is_power_active[2] = false;
            }


            if (tblScore.Review != "")
            {
                if (tblScore.Review == "0")
                {
                    GamePlay.Instance.is_power_active[3] = false;
                }
                else
                {
                    GamePlay.Instance.is_power_active[3] = true;
                }
            }
            else
            {
                GamePlay.Instance.is_power_active[3] = false;
            }


            if (tblScore.Sound != "")
            {
                if (tblScore.Sound == "0")
                {
                    GamePlay.Instance.is_power_active[4] = false;
                }
                else
                {
                    GamePlay.Instance.is_power_active[4] = true;
                }
            }
            else
            {
                GamePlay.Instance.is_power_active[4] = false;
            }

        }

        /// <summary>
        /// Reads three LevelPage power counts (Language, Launch and Music into slots 0 to 2, empty
        /// as 0) and three active flags (Review, Sound and TotalCoin into slots 0 to 2).
        /// </summary>
        private static void AssignLevelPagePower(DBHelper.tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                LevelPage.Instance._power_count[0] = Convert.ToInt32(tblScore.Language);
            }
            else
            {
                LevelPage.Instance._power_count[0] = 0;
            }

            if (tblScore.Launch != "")
            {
                LevelPage.Instance._power_count[1] = Convert.ToInt32(tblScore.Launch);
            }
            else
            {
                LevelPage.Instance._power_count[1] = 0;
            }

            if (tblScore.Music != "")
            {
                LevelPage.Instance._power_count[2] = Convert.ToInt32(tblScore.Music);
            }
            else
            {
                LevelPage.Instance._power_count[2] = 0;
            }
            if (tblScore.Review != "")
            {
                if (tblScore.Review == "0")
                {
                    LevelPage.Instance.is_active_power[0] = false;
                }
                else
                {
                    LevelPage.Instance.is_active_power[0] = true;
                }
            }
            else
            {
                LevelPage.Instance.is_active_power[0] = false;
            }

            if (tblScore.Sound != "")
            {
                if (tblScore.Sound == "0")
                {
                    LevelPage.Instance.is_active_power[1] = false;
                }
                else
                {
                    LevelPage.Instance.is_active_power[1] = true;
                }
            }
            else
            {
                LevelPage.Instance.is_active_power[1] = false;
            }

            // Only "0" and "1" are handled here; any other non-empty text leaves
            // is_active_power[2] as it was, unlike the two flags above.
            if (tblScore.TotalCoin != "")
            {
                if (tblScore.TotalCoin == "0")
                {
                    LevelPage.Instance.is_active_power[2] = false;
                }
                else if (tblScore.TotalCoin == "1")
                {
                    LevelPage.Instance.is_active_power[2] = true;
                }
            }
            else
            {
                LevelPage.Instance.is_active_power[2] = false;
            }
        }

        /// <summary>
        /// Language and Launch give the star and toon chest open flags, where "0" or empty means
        /// closed, and TotalCoin gives the collected star count.
        /// </summary>
        private static void AssignLevelPageRewards(DBHelper.tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                if (tblScore.Language == "0")
                {
                    LevelPage.isStarChestOpen = false;
                }
                else
                {
                    LevelPage.isStarChestOpen = true;
                }
            }
            else
            {
                LevelPage.isStarChestOpen = false;
            }

            if (tblScore.Launch != "")
            {
                if (tblScore.Launch == "0")
                {
                    LevelPage.isToonChestOpen = false;
                }
                else
                {
                    LevelPage.isToonChestOpen = true;
                }
            }
            else
            {
                LevelPage.isToonChestOpen = false;
            }
            if (tblScore.TotalCoin != "")
            {
                LevelPage.collected_star = Convert.ToInt32(tblScore.TotalCoin);

            }
            else
                LevelPage.collected_star = 0;
        }

        /// <summary>
        /// Sets the coin total and the five static power counts from one row, with Language,
        /// Launch, Music, Review and Sound going to slots 0 to 4 and empty fields read as 0.
        /// </summary>
        private static void AssignToyBlastValues(DBHelper.tblScore tblScore)
        {
            // Unlike the power fields, TotalCoin is converted with no empty-string check, so this
            // row needs a numeric value there.
            TotalCoins = Convert.ToInt32(tblScore.TotalCoin);

            if (tblScore.Language != "")
            {
                _power_count[0] = Convert.ToInt32(tblScore.Language);
            }
            else
            {
                _power_count[0] = 0;
            }

            if (tblScore.Launch != "")
            {
                _power_count[1] = Convert.ToInt32(tblScore.Launch);
            }
            else
            {
                _power_count[1] = 0;
            }

            if (tblScore.Music != "")
            {
                _power_count[2] = Convert.ToInt32(tblScore.Music);
            }
            else
            {
                _power_count[2] = 0;
            }

            if (tblScore.Review != "")
            {
                _power_count[3] = Convert.ToInt32(tblScore.Review);
            }
            else
            {
                _power_count[3] = 0;
            }

            if (tblScore.Sound != "")
            {
                _power_count[4] = Convert.ToInt32(tblScore.Sound);
            }
            else
            {
                _power_count[4] = 0;
            }
        }

        /// <summary>
        /// Builds an Android dialog that offers to open the store page for this app's package; it
        /// is not cancelable, so back and outside taps do not close it and one of its two buttons
        /// must be chosen.
        /// </summary>
        void NewVersionPopUp()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Update Available");

            alert.SetMessage("We recommend you to update the game to the latest version for getting new levels and features.");
            alert.SetPositiveButton("Update Now", (senderAlert, args) =>
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
                Intent goToMarket = new Intent(Intent.ActionView, uri);

                // The store intent starts only when some installed activity can handle it;
                // otherwise the button just closes the dialog.
                if (Activity1._instance.PackageManager.QueryIntentActivities(goToMarket, 0).Any())
                {
                    Activity1._instance.StartActivity(goToMarket);
                }
            });

            alert.SetCancelable(false);
            // Declining calls Do_full_screen on the screen manager.
            alert.SetNegativeButton("May be later", (senderAlert, args) =>
            {
                screenManager.Do_full_screen();
            });
            // Show is posted to the activity's UI thread, where Android requires dialogs to be
            // shown.
            screenManager._activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }


        private void GetTotalScore()
        {
        }

        /// <summary>
        /// Records the result for GamePlay.levelNumber. A level with 0 stored stars counts as a
        /// first completion and gets a new row; otherwise stars and score in memory each keep the
        /// higher of the old and new values, and the level row is updated with this play's values.
        /// For example, stored 2 stars and 500 with a play of 3 stars and 400 leaves 3 stars and
        /// 500 in memory.
        /// </summary>
        public static void storeCoinForLevel()
        {
            try
            {
                // levelNumber must be at least 1, since slot levelNumber minus one is used.
                if (Instance.adventure_starList_[(GamePlay.levelNumber - 1)] == 0)
                {
                    Instance.adventure_starList_[(GamePlay.levelNumber - 1)] = GamePlay.levelStar;
                    Instance.score_list[(GamePlay.levelNumber - 1)] = GamePlay.levelScore;
                    DBHelper.DatabaseHelperClass db = new DBHelper.DatabaseHelperClass();
                    db.Insert(new DBHelper.tblStar(Convert.ToString(GamePlay.levelNumber), Convert.ToString(GamePlay.levelStar), Convert.ToString(GamePlay.levelScore)));
                }
                else
                {
                    if (Instance.adventure_starList_[(GamePlay.levelNumber - 1)] < GamePlay.levelStar)
                    {
                        Instance.adventure_starList_[(GamePlay.levelNumber - 1)] = GamePlay.levelStar;
                    }

                    if (Instance.score_list[(GamePlay.levelNumber - 1)] < GamePlay.levelScore)
                    {
                        Instance.score_list[(GamePlay.levelNumber - 1)] = GamePlay.levelScore;
                    }
                    DBHelper.DatabaseHelperClass db = new DBHelper.DatabaseHelperClass();
                    db.UpdateLevelInfo(Convert.ToString(GamePlay.levelNumber), Convert.ToString(GamePlay.levelStar), Convert.ToString(GamePlay.levelScore));
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Saves LevelNumber as text against the given ID.
        /// </summary>
        public static void storeLevelAndTotalScore(int ID)
        {

            try
            {
                DBHelper.DatabaseHelperClass db_helper = new DBHelper.DatabaseHelperClass();
                db_helper.UpdateMainLevel(Convert.ToString(LevelNumber), ID);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Same as the one-argument overload, but it also sends the coin total as text.
        /// </summary>
        public static void storeLevelAndTotalScore(int ID, int totalCoins)
        {

            try
            {
                DBHelper.DatabaseHelperClass db_helper = new DBHelper.DatabaseHelperClass();
                db_helper.UpdateMainLevel(Convert.ToString(LevelNumber), ID, Convert.ToString(totalCoins));
            }
            catch (Exception e)
            {
            }
        }


        public void drawSetting()
        {
        }
    }
}
