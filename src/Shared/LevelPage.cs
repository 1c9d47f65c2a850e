/*
 * Level-select screen, created once through Instance, which answers taps and draws a paged grid of
 * level buttons. Load_Files_Per_Mode fills the sprite, mapping and level-id tables in GamePlay
 * that the rest of this class reads: valid_levels decides how many buttons and pages exist. Update
 * drains the touch queue, testing each tap against fixed rectangles in the 480x800 virtual units
 * that checkPoints maps gestures into. A tap may change the page, toggle a booster or start an
 * unlocked level through StartLevel, which spends the chosen boosters before handing the level to
 * GamePlay. Draw renders the page held in page, using MainPage.LevelNumber as the highest playable
 * level.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SpriteReader;
using Toy_Blast;
using Toy_Blast.Code_Files;

namespace Shared
{
    /// <summary>
    /// The level map: one button per level with its stars, locked above the highest level reached;
    /// the coin total with the shop, the pre-level boosters, the chests and the way back to the
    /// main page. It also reads the sprite sheets and the save data once, while the splash shows.
    /// </summary>
    sealed class LevelPage : GameScreen
    {
        #region Variables

        private static LevelPage levelPage;
        /// <summary>
        /// Indexed by fixed numbers: 0 background, 2 home, 3 shop, 5 star, 6 and 7 open and locked
        /// buttons, 8 to 10 boosters, 14 to 17 chests, 18 and 19 page arrows; ScreenManager uses 13
        /// for its digits.
        /// </summary>
        public Texture2D[] _textures = new Texture2D[27];
        public static Texture2D[] star = new Texture2D[1];

        /// <summary>
        /// The three boosters bought before a level: their counts (row 3 of the save) and whether
        /// each is chosen for the next level.
        /// </summary>
        public int[] _power_count = new int[3];
        public bool[] is_active_power = new bool[3];
        public static string[] pre_level_boosters = { "Move_Horizontal_Blast", "Move_Bomb_Blast", "Move_Color_Blast" };

        public static bool isStarChestOpen, isToonChestOpen;
        public static int collected_star;

        /// <summary>
        /// Guards MainPage.GetCScoreList so the save data is read on the first call only, while the
        /// sprite sheets are read on every call.
        /// </summary>
        bool is_save_data_read;
        Coin _coin = new Coin();
        /// <summary>
        /// Level whose button Draw tints yellow; it keeps its value until InitializeStar is called
        /// again.
        /// </summary>
        int won_level;

        #endregion

        #region Constructor

        /// <summary>
        /// Tap is the gesture ScreenManager enables whenever this screen comes to the top.
        /// </summary>
        private LevelPage()
        {
            myGestureType = GestureType.Tap;
        }

        public static LevelPage Instance
        {
            get
            {
                if (levelPage == null)
                {
                    levelPage = new LevelPage();
                }
                return levelPage;
            }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Reads the sprite sheet into GamePlay._sprites and the board-value mapping into
        /// GamePlay's _image_mapping_data, then the save data.
        /// </summary>
        public void Load_Files_Per_Mode()
        {
            PList sheet = new PList("sprites.plist");
            foreach (KeyValuePair<string, object> frame in sheet)
            {
                GamePlay._sprites[frame.Key] = new SpriteFrame((string)frame.Value, false);
            }
            PList mapping = new PList("mapping.plist");
            foreach (KeyValuePair<string, object> entry in mapping)
            {
                // Each mapping entry is itself a table; Convert.ToSingle accepts a whole or a real
                // stored scale, while texture_index must hold an int.
                PList data = (PList)entry.Value;
                GamePlay.Instance._image_mapping_data[entry.Key] = new Mapping_Image
                {
                    image_name = (string)data["image_name"],
                    texture_index = (int)data["texture_index"],
                    scale = Convert.ToSingle(data["scale"])
                };
            }
            // Takes _textures[5] at this moment, so the textures must already be loaded or the
            // star stays null.
            star[0] = _textures[5];
            GamePlay.Instance.valid_levels = ReadLevelIds();
            if (!is_save_data_read)
            {
                MainPage.GetCScoreList();
                is_save_data_read = true;
            }
        }

        /// <summary>
        /// The ids of the levels in Levels.txt, in order: level n plays the n-th of them.
        /// </summary>
        static int[] ReadLevelIds()
        {
            List<int> ids = new List<int>();
            using (System.IO.StreamReader reader = new System.IO.StreamReader(Activity1._instance.Assets.Open("Levels.txt")))
            {
                string line;
                // Reading stops at the first empty line; a line such as "17~..." adds 17.
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    ids.Add(Convert.ToInt32(line.Split('~')[0]));
            }
            return ids.ToArray();
        }

        #endregion

        #region Layout

        /// <summary>
        /// The levels are shown twelve to a page; a level's button is in the grid of its page.
        /// </summary>
        internal int page;
        const int levels_per_page = 12;

        Rectangle LevelButton(int level)
        {
            // Four columns and three rows per page: level 14 has place 1, so column 1, row 0,
            // giving (150, 120, 80, 80).
            int place = (level - 1) % levels_per_page;
            return new Rectangle(40 + (place % 4) * 110, 120 + (place / 4) * 120, 80, 80);
        }

        bool IsOnPage(int level)
        {
            return (level - 1) / levels_per_page == page;
        }

        int PageCount
        {
            // Rounds up: 25 levels give (25 + 11) / 12 = 3 pages.
            get { return (GamePlay.Instance.valid_levels.Length + levels_per_page - 1) / levels_per_page; }
        }

        Rectangle BoosterButton(int i)
        {
            // Buttons 0, 1 and 2 start at x 90, 200 and 310.
            return new Rectangle(90 + i * 110, 600, 80, 80);
        }

        static readonly Rectangle home_button = new Rectangle(10, 15, 60, 60);
        static readonly Rectangle shop_button = new Rectangle(400, 15, 60, 60);
        static readonly Rectangle chest_button = new Rectangle(10, 700, 80, 80);
        static readonly Rectangle previous_page = new Rectangle(10, 490, 60, 60);
        static readonly Rectangle next_page = new Rectangle(410, 490, 60, 60);

        #endregion

        #region Screen

        public override void ReInitialize()
        {
            isBottomAddAvailable = true;
            // Opens on the page of the highest level reached: LevelNumber 13 gives page 1; Max
            // keeps level 0 on page 0 and Min holds the page to the last one.
            page = Math.Min(PageCount - 1, (Math.Max(1, MainPage.LevelNumber) - 1) / levels_per_page);
            // ScreenManager applies the banner setting after ReInitialize returns, so the flag set
            // above takes effect the same time.
            base.ReInitialize();
        }

        /// <summary>
        /// Plays the reward of the level just won: its coins fly into the coin counter.
        /// </summary>
        public void InitializeStar(int coinsGiven, int levelNumber)
        {
            won_level = levelNumber;
            // With no coins there is no flight, and Draw shows MainPage.TotalCoins.
            if (coinsGiven > 0)
                _coin.Initialize(coinsGiven, screenManager, 5);
        }

        public override void Update(GameTime gameTime)
        {
            _coin.Update(screenManager);
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                // Other gestures and taps on the ad are dropped, but the loop still drains the
                // queue.
                if (gesture.GestureType != GestureType.Tap || screenManager.isClickOnAdd())
                    continue;
                if (screenManager.checkPoints(home_button))
                {
                    AudioManager.PlaySound("click");
                    screenManager.setCurrentScreen(MainPage.Instance);
                    // Returning right after a screen change leaves the remaining taps to be
                    // dropped by setCurrentScreen; base.Update is skipped this frame.
                    return;
                }
                if (screenManager.checkPoints(shop_button))
                {
                    AudioManager.PlaySound("click");
                    // Opened as a pop-up, so this page stays drawn beneath the shop but gets no
                    // Update until the shop closes.
                    screenManager.setCurrentScreen(BuyCoinsScreen.Instance, true);
                    return;
                }
                if (screenManager.checkPoints(previous_page) && page > 0)
                    page--;
                else if (screenManager.checkPoints(next_page) && page < PageCount - 1)
                    page++;
                for (int i = 0; i < _power_count.Length; i++)
                {
                    // A booster with a count of zero cannot be toggled either way.
                    if (screenManager.checkPoints(BoosterButton(i)) && _power_count[i] > 0)
                    {
                        AudioManager.PlaySound("power_select");
                        is_active_power[i] = !is_active_power[i];
                    }
                }
                for (int level = 1; level <= GamePlay.Instance.valid_levels.Length; level++)
                {
                    // Only levels up to MainPage.LevelNumber respond; locked buttons ignore taps.
                    if (IsOnPage(level) && screenManager.checkPoints(LevelButton(level)) && level <= MainPage.LevelNumber)
                    {
                        AudioManager.PlaySound("click");
                        StartLevel(level);
                        return;
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Starts a level the way the summary's retry does; the chosen boosters are spent here and
        /// placed on the board by GamePlay.
        /// </summary>
        void StartLevel(int level)
        {
            // Each chosen booster is taken from its count before UpdateAllPower is called.
            for (int i = 0; i < is_active_power.Length; i++)
            {
                if (is_active_power[i])
                    _power_count[i]--;
            }
            new DBHelper.DatabaseHelperClass().UpdateAllPower();
            GamePlay.levelNumber = level;
            GamePlay.Instance.InitializeForLevelPage();
            GamePlay.Instance.ReinitializeForLevelPage();
            // Level n plays the id at valid_levels[n - 1]; that id is passed both as the level and
            // to ReadLevel.
            LevelMatrix.Instance.Level(GamePlay.Instance.valid_levels[level - 1], GamePlay.Instance.ReadLevel(GamePlay.Instance.valid_levels[level - 1]));
            screenManager.setCurrentScreen(GamePlay.Instance);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(_textures[0], Rectangle(0, 0, Device_Width, Device_Height), Color.White);
            spriteBatch.Draw(_textures[2], home_button, Color.White);
            spriteBatch.Draw(_textures[3], shop_button, Color.White);
            spriteBatch.Draw(GamePlay.Instance._assets[3], Rectangle(235, 25, 40, 40), Color.White);
            // While coins are still flying, the animation's running count is shown instead of the
            // saved total.
            int coins = _coin._coins.Count > 0 ? _coin.coinCount : MainPage.TotalCoins;
            spriteBatch.DrawString(gameFont, coins.ToString(), Vector2(280, 30), Color.White);

            // From the first level of the page to its last or the final level: page 1 of 20 levels
            // draws 13 to 20.
            for (int level = page * levels_per_page + 1; level <= Math.Min(GamePlay.Instance.valid_levels.Length, (page + 1) * levels_per_page); level++)
            {
                Rectangle button = LevelButton(level);
                bool locked = level > MainPage.LevelNumber;
                spriteBatch.Draw(_textures[locked ? 7 : 6], button, level == won_level ? Color.Yellow : Color.White);
                string label = level.ToString();
                spriteBatch.DrawString(gameFont, label, Vector2(button.Center.X - gameFont.MeasureString(label).X / 2, button.Center.Y - gameFont.MeasureString(label).Y / 2), locked ? Color.Gray : Color.White);
                // The star count is read from index level - 1; zero draws none, and three 24-pixel
                // stars 27 apart span 78 of the button's 80.
                for (int s = 0; s < MainPage.Instance.adventure_starList_[level - 1]; s++)
                {
                    spriteBatch.Draw(star[0], Rectangle(button.X + s * 27, button.Bottom + 2, 24, 24), Color.White);
                }
            }

            // Each arrow is drawn only when a page exists that way, matching the bounds the tap
            // tests in Update check.
            if (page > 0)
                spriteBatch.Draw(_textures[18], previous_page, Color.White);
            if (page < PageCount - 1)
                spriteBatch.Draw(_textures[19], next_page, Color.White);
            for (int i = 0; i < _power_count.Length; i++)
            {
                Rectangle button = BoosterButton(i);
                // Yellow when chosen, white when any are owned, gray when none are.
                spriteBatch.Draw(_textures[8 + i], button, is_active_power[i] ? Color.Yellow : (_power_count[i] > 0 ? Color.White : Color.Gray));
                spriteBatch.DrawString(gameFont, _power_count[i].ToString(), Vector2(button.Right - 20, button.Bottom - 25), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
            }

            spriteBatch.Draw(_textures[isStarChestOpen ? 15 : 14], chest_button, Color.White);
            spriteBatch.DrawString(gameFont, collected_star.ToString(), Vector2(chest_button.Right + 5, chest_button.Y + 25), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
            spriteBatch.Draw(_textures[isToonChestOpen ? 17 : 16], new Rectangle(130, 700, 80, 80), Color.White);

            // Drawn last so the flying coins appear above everything on the page.
            _coin.Draw(spriteBatch, gameFont, screenManager);
            base.Draw(gameTime);
        }

        #endregion
    }
}
