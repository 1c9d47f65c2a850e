/*
 * Loads and holds the gameplay screen's textures, fonts and animations, and handles what follows
 * an effect, an ice creation or a rewarded video prompt. LoadAssetOnThread fills the _particle,
 * _assets, SpriteArray, _animation_assets, textCorner and textShadows slots and three fonts,
 * raising SplashScreen.progressvalue as it goes. It copies two textures from LevelPage.Instance,
 * so those must already be loaded. Action_After_Effect and IceCreationComplete change the
 * matched-block list, _matrix and the level targets, and the latter may call Rearrange_finish. The
 * fields are flags and counters, many of them static and so shared by every GamePlay instance.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Extended.BitmapFonts;
using Shared;
using TweenAccesors;
using TweenEngine;
using Toy_Blast.Code_Files;
#endregion


namespace Toy_Blast
{
    sealed partial class GamePlay : GameScreen
    {
        /// <summary>
        /// The three fonts are assigned by LoadAssetOnThread from fnt_level, fnt_target and
        /// fnt_move; only target_font is reachable from outside the class.
        /// </summary>
        BitmapFont level_font;
        public BitmapFont target_font;
        BitmapFont moves_font;
        #region Private Methods

        internal void LoadAssetOnThread()
        {
            // The first 24 slots take file suffixes in a fixed order that does not follow the slot
            // index, so a slot and its file number must be changed together.
            _particle[0] = LoadAsset<Texture2D>("Particles\\particle_"+4);
            _particle[1] = LoadAsset<Texture2D>("Particles\\particle_" +2);
            _particle[2] = LoadAsset<Texture2D>("Particles\\particle_" +3);
            SplashScreen.progressvalue++;
            _particle[3] = LoadAsset<Texture2D>("Particles\\particle_" + 1);
            _particle[4] = LoadAsset<Texture2D>("Particles\\particle_" + 17);
            _particle[5] = LoadAsset<Texture2D>("Particles\\particle_" + 0);
            _particle[6] = LoadAsset<Texture2D>("Particles\\particle_" + 18);
            SplashScreen.progressvalue++;
            _particle[7] = LoadAsset<Texture2D>("Particles\\particle_" + 19);
            _particle[8] = LoadAsset<Texture2D>("Particles\\particle_" + 20);
            _particle[9] = LoadAsset<Texture2D>("Particles\\particle_" + 21);
            _particle[10] = LoadAsset<Texture2D>("Particles\\particle_" + 22);
            _particle[11] = LoadAsset<Texture2D>("Particles\\particle_" + 11);
            _particle[12] = LoadAsset<Texture2D>("Particles\\particle_" + 12);
            _particle[13] = LoadAsset<Texture2D>("Particles\\particle_" + 13);
            SplashScreen.progressvalue++;
            _particle[14] = LoadAsset<Texture2D>("Particles\\particle_" + 14);
            _particle[15] = LoadAsset<Texture2D>("Particles\\particle_" + 15);
            _particle[16] = LoadAsset<Texture2D>("Particles\\particle_" + 16);
            _particle[17] = LoadAsset<Texture2D>("Particles\\particle_" + 23);
            _particle[18] = LoadAsset<Texture2D>("Particles\\particle_" + 24);
            _particle[19] = LoadAsset<Texture2D>("Particles\\particle_" + 25);
            _particle[20] = LoadAsset<Texture2D>("Particles\\particle_" + 26);
            _particle[21] = LoadAsset<Texture2D>("Particles\\particle_" + 27);
            _particle[22] = LoadAsset<Texture2D>("Particles\\particle_" + 28);
            _particle[23] = LoadAsset<Texture2D>("Particles\\particle_" + 29);
            // From slot 24 on, the suffix is the slot plus 6: slot 24 loads particle_30 and slot
            // 25 loads particle_31. A progress tick is added only when i is a multiple of 5, so
            // slots 25, 30 and so on each add one.
            for(int i=24;i<_particle.Length;i++)
            {
                _particle[i] = LoadAsset<Texture2D>("Particles\\particle_" + (i+6));
                if(i%5== 0)
                    SplashScreen.progressvalue++;
            }
            SplashScreen.progressvalue++;
            // Assets are loaded by index as file names "Assets\\0", "Assets\\1" and so on, with
            // one progress tick at i = 0, 5, 10 and every later multiple of 5.
            for (int i = 0; i < _assets.Length; i++)
            {
                _assets[i] = LoadAsset<Texture2D>("Assets\\" + i);
                if (i % 5 == 0)
                    SplashScreen.progressvalue++;
            }
            SplashScreen.progressvalue++;
            // Slots 12 and 13 are overwritten with LevelPage textures after the loop, so this must
            // stay after it. _assets needs at least 14 slots and LevelPage.Instance._textures at
            // least 14 entries, or the indexing throws.
            _assets[12] = LevelPage.Instance._textures[12];
            SplashScreen.progressvalue++;
            _assets[13] = LevelPage.Instance._textures[13];
            SplashScreen.progressvalue++;

            // One tick for every second sprite: with 6 sprites, ticks come at i = 0, 2 and 4.
            for(int i=0;i<SpriteArray.Length;i++)
            {
                SpriteArray[i] = LoadAsset<Texture2D>("gamePage\\" + i);
                if (i % 2 == 0)
                    SplashScreen.progressvalue++;
            }
            SplashScreen.progressvalue++;
            GameSummary.Instance.gameSummaryImage = LoadAsset<Texture2D>("Frame");
            SplashScreen.progressvalue++;
            GameSummary.Instance.effect = LoadAsset<Texture2D>("blank");
            SplashScreen.progressvalue++;
            _animation_assets[1] = LoadAsset<Texture2D>("XML_Files\\CrossBombEffect");
            SplashScreen.progressvalue++;
            _animation_assets[6] = LoadAsset<Texture2D>("blank");
            SplashScreen.progressvalue++;
            _animation_assets[4] = LoadAsset<Texture2D>("XML_Asset\\light");
            _animation_assets[2] = LoadAsset<Texture2D>("blank");
            SplashScreen.progressvalue++;
            _animation_assets[5] = LoadAsset<Texture2D>("blank");
            SplashScreen.progressvalue++;
            level_font = LoadAsset<BitmapFont>("fnt_level");
            target_font = LoadAsset<BitmapFont>("fnt_target");
            moves_font = LoadAsset<BitmapFont>("fnt_move");

            // These two images are read by file name through LoadImage with
            // Activity1._instance.Assets, not through LoadAsset.
            _animation_assets[3] = LoadImage("anim.png", Activity1._instance.Assets);
            SplashScreen.progressvalue++;
            _animation_assets[7] = LoadImage("nut.png", Activity1._instance.Assets);
            
            SplashScreen.progressvalue++;
            // Each corner texture adds its own progress tick, unlike the loops above.
            for (int i = 0; i < textCorner.Length; i++)
            {
                textCorner[i] = LoadAsset<Texture2D>("corner\\" + i);
                SplashScreen.progressvalue++;
            }
            textShadows[0] = LoadAsset<Texture2D>("shadow0");
            textShadows[1] = LoadAsset<Texture2D>("shadow1");
            SplashScreen.progressvalue++;
            
            SplashScreen.progressvalue++;
            SplashScreen.progressvalue++;
            // One progress tick per spine file, in the order of _spine_files.
            for (int i = 0; i < _spine_files.Length; i++)
            {
                LoadSpine(_spine_files[i]);
                SplashScreen.progressvalue++;
            }
            
            SplashScreen.progressvalue++;

            _bonus_time = new SpineAnimation("victory", false);
            SplashScreen.progressvalue++;
            SplashScreen.progressvalue++;
            SplashScreen.progressvalue++;
            SplashScreen.progressvalue++;
            SplashScreen.progressvalue++;
            // The counter is forced to 100 at the end, whatever total the ticks above reached, so
            // the splash screen always sees completion once this method returns.
            SplashScreen.progressvalue = 100;
        }


        /// <summary>
        /// Only effect 0 does anything; any other value leaves state unchanged.
        /// </summary>
        internal void Action_After_Effect(int effect)
        {
            if (effect == 0)
            {
                // A temporary Block at the last stored row and column is used only to call
                // DeleteBlockFromList for that cell. Reading index 0 relies on the list being
                // empty on entry, so the new block lands there.
                _listOfMatchedBlock.Add(new Block(previousRow, previousCol, ""));
                _listOfMatchedBlock[0].DeleteBlockFromList(previousRow, previousCol, false);
                _listOfMatchedBlock.Clear();
                canSetMoveindexMatrix = true;
                // The power count is lowered only while it is above zero, so it never goes
                // negative. The new value is then passed to UpdateDatabaseInfo together with
                // MainPage.TotalCoins.
                if (MainPage._power_count[0] > 0)
                {
                    MainPage._power_count[0]--;
                    MainPage.UpdateDatabaseInfo(0,MainPage._power_count[0],2,MainPage.TotalCoins);
                }
            }
        }

        /// <summary>
        /// Finishes the last ice placement: it writes index_to_update into _matrix at the newest
        /// ice entry's X and Y. _listOfIce must not be empty, since an empty list gives index -1
        /// and the lookup throws.
        /// </summary>
        internal void IceCreationComplete()
        {
            isCreateIce = false;
            int last_updated_item = _listOfIce.Count-1;
            _matrix[_listOfIce[last_updated_item].X, _listOfIce[last_updated_item].Y] = index_to_update;
            int index = -1;
            // When a Fixed_Ice target exists, both its display count and its target count are set
            // to the full ice count. With 3 ice entries both become 3, replacing the old values
            // instead of adding to them.
            if (ResourcesToCollect("Fixed_Ice", out index))
            {
                _list_of_target[index].Level_display_count = _listOfIce.Count;
                _list_of_target[index].Target_count = _listOfIce.Count;
            }
            // Rearrange_finish runs only when no crystal change is active and no matrix updates or
            // swaps are pending.
            if (!isCrystalChange && _listOfMatrixUpdation.Count == 0 && _listofSwapObjects.Count == 0)
            {
                Rearrange_finish();
            }

        }

        /// <summary>
        /// Row and column read by Action_After_Effect to build the block it deletes.
        /// </summary>
        int previousRow;
        int previousCol;
        bool isRearrangementDone = false;
        public bool canDetectTouch = false;
        int countGap;
        float rotation;
        int delay = 0;
        int index = 0;
        /// <summary>
        /// Static flags and counters such as this one keep one value for every GamePlay instance,
        /// so setting them on one screen changes them for all.
        /// </summary>
        public static bool canShoot = false;
        bool canGrow = false;
        public static float stepSize = 0;
        bool isGoalScreen = false;
        public static bool goalScreenCanMove = false;
        public static bool canFinalTry = false;
        bool canTypeChange = false;
        bool showMovesBonusText = false;
        public bool canGoFurther = false;
        bool noMoreMatch = false;
        bool noMoreMatchText = false;
        #endregion




        #region Public Variables

        public static bool isGameSummaryPage = false;
        public static int levelNumber;
        public static int moves;
        public static int targetScore;
        public static int starCount;

        private static GamePlay gamePage;

        TweenTexture2D _crystal_star;
        TweenTexture2D _achievement_text;
        Xml_Animation _butter_fly;
        Xml_Animation _ice_shine;
        Mapping_Image _image_data;

        #endregion
        #region ES_Variables


        public float bar_length = 0f;
        public static int levelStar = 0;
        public static int levelScore = 0;
        /// <summary>
        /// Board layout values, shared statically; the board defaults to 8 rows by 8 columns.
        /// </summary>
        public static int upperGap = 0, leftGap = 0, imageWidth = 0, imageHeight = 0, rows = 8, cols = 8 ;
        int virtualMoves = 0;
        int extraYGap = 0;

        GameTime _gametime;
        string _currentColor;

        Particle_Animation _animation;
        Xml_Animation _light;
        SpineAnimation _bonus_time;
        Xml_Animation _ice_create;
        TweenTexture2D _no_more_match;


        public int retry_count = 0;
        public int pet_rescued_count = 0;
        public int noOfTreasureAvaliable = 6;

        internal int xHelp =0, yHelp=0, sourceRectColumn=0, helpTextNumber=0, max_help_number=126;
        float x_shift, y_shift;

        

        NoMoreMatchSwap temp_swap;
        #region PreAnimations

        /// <summary>
        /// For Normal gems;
        /// </summary>
        public const int SimpleGem = 100;
        /// <summary>
        /// for bomb Gems;
        /// </summary>
        public const int BombGem = 200;
        /// <summary>
        /// for rocket Gems;
        /// </summary>
        public const int HorizontalGem = 300;
        /// <summary>
        /// for rocket Gems;
        /// </summary>
        public const int VerticalGem = 400;

        /// <summary>
        /// Continues the step of 100 used by the gem kind constants above.
        /// </summary>
        public const int ColorGemIndex = 500;

        /// <summary>
        /// If backstone 5x2 gem need to break then use it....
        /// </summary>
        public const int BackStoneGem5BothChain = 65;
        #endregion

        int comboSound = 0;

        bool canMove = false;
        int delayForGoal = 0;
        bool isBannerShow = false;
        int bannerDelay = 0;


        public bool isDrawHelp = false;

        public TweenObject _tweenObject;
        public int currentTreasureIndex = 0;

        Texture2D gameBackground;
        Rectangle gameBackgroundSource;
        public int worldNumber = 0;
        bool _DrawHelp;
        bool movesBonus = false;

        bool isUpdateTween = false;
        TweenObject _tweenObjectMovement;

        public int calCulateLevel;
        


        bool istimerStart;
        int girlNumber;
        public int special_Collect_type = 0;

        #region Update_Data
        public int secondTreasureIndex = 0;
        Vector2 girlPosition;

        #endregion
        #region Pre_Animation_Variables

        Rectangle _boardRectangle;

        #endregion


        public static float delayCollect;


        //======================================NEW VARIABLES FOR COLOR ANIMATION==========================
        public static bool canSetMoveindexMatrix = false;
        public bool isIceDeleted = false;

        // ANIMATION
        public int _bombMovesCount = 0;
        //ANIMATION

        public int _generated_ball =0;
        int power_selected = 0;
        bool available_match = true;
        public static bool is_generate_toys = false;
        public int counter_for_generate_toys;
        bool create_special = false;

        string selected_corner;


        #region Rotor_Variables

        public static int rotor_leaf = 0;

        #endregion



        #region Stack_Varialbes

        public static int stack_ring_count;

        int bullet_number = 0;


        int sides = 0;


        #endregion


        float light_rotate;





        BitmapFont _description_font;


        public bool is_all_blast = false;
        bool show_you_win_text = false;
        bool update_matrix = false;



        int alpha_crystal=0;
        public bool isCrystalChange = false;
        public bool isCreateIce = false;
        /// <summary>
        /// Value written into _matrix by IceCreationComplete at the newest ice position.
        /// </summary>
        string index_to_update;
        public float scale_for_orientation = 0f;
        bool continue_screen = false;

        #region new



        int help_block_value = 0;


        public int max_counter_for_toys = 0;
        #endregion

        Vector2 eyePostion = new Vector2();
        Vector2 eyeScale = new Vector2();
        float help_box_scale = 1.0f;

        GamePets _hand_spine;
        string help_block_value_string;

        int color_cube_row;

        int color_cube_col;

        bool is_cube_color_change = false;

        /// <summary>
        /// Callback stored for the no-match swap flow; this field is not invoked in the code shown
        /// here.
        /// </summary>
        OnComplete _no_match_callback;
        bool isReinitializeMethod = false;
        #endregion



        #region Power_Usage_Variables
        float bar_start_x;

        internal float bar_total_width;


        float scal_bomb_effect = 0;
        bool isBomb_available = false, is_bomb_explode = false;


        internal static bool is_cross_rocket;
        internal static bool is_rocket_tool;

        #endregion

        #region TUTORIAL

        Vector2 moves_bonus_position;

        #endregion


        int text_area_box_height;
        int star_length;
        bool can_skip_level;
        int total_game_score;
        #region Free_Power_Variables
        public string _free_power_string;
        float free_power_scale;
        public bool is_free_power = false;
        #endregion

        #region REWARD POP-UP Functions

        /// <summary>
        /// On closing the video without a reward, the game may go on, the rearrangement flag is
        /// reset, and the screen manager swaps back.
        /// </summary>
        internal void UserClosedVideoWithoutReward()
        {
            canGoFurther = true; isRearrangementDone = false; screenManager.swapScreen();
        }

        /// <summary>
        /// Grants 5 extra moves, so 0 moves left become 5, re-enables touch input and swaps the
        /// screen back. The static is_user_rewarded flag records that the reward was given.
        /// </summary>
        internal void RewardUserMoves()
        {
            is_user_rewarded = true;
            moves += 5;
            canDetectTouch = true;
            screenManager.swapScreen();
        }
        /// <summary>
        /// Static, so it stays set across GamePlay instances until some code resets it.
        /// </summary>
        public static bool is_user_rewarded = false;
        #endregion

        public static float timerOffset;
    }
}
