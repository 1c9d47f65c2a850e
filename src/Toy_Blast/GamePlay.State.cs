/*
 * Holds a level's board state: static and per-instance cell grids, texture arrays, the lists that
 * live board pieces are kept in, the refill pool and the power slots, all on one lazily created
 * GamePlay. Initialize builds the objects reused across levels. ReInitialize builds a level. It
 * resolves the level id, empties the per-level pools, and lets LevelMatrix.Level set rows, cols
 * and virtualMatrix from ReadLevel's grid. Only after that does it reallocate every grid at the
 * new size, clear the piece lists and build the board, so those steps cannot be reordered.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Panda_Farm_Rescue.Toy_Blast_Mode;
using Pet_Blast_Rescue.Script.Code_Files;
using Shared;
using SpriteReader;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// The board's state and the frame of the screen: the singleton, the lists every board piece
    /// adds itself to, and the building of a level's board from LevelMatrix and Levels.txt.
    /// </summary>
    sealed partial class GamePlay : GameScreen
    {
        #region Constants

        /// <summary>
        /// Goal slots that Collect tells apart; no target code uses them.
        /// </summary>
        public const int noSpace = -1, vase_left = -2, vase_right = -3, vase_down_left = -4, vase_down_right = -5;

        #endregion

        #region Board_Data

        /// <summary>
        /// Sized from rows and cols when the type initializes. ReInitialize replaces it once
        /// LevelMatrix.Level has set the real size, so this first allocation only lasts until a
        /// level is built.
        /// </summary>
        public static string[,] _matrix = new string[rows, cols];
        public static string[,] _block_type_matrix = new string[rows, cols];
        public static Dictionary<string, SpriteFrame> _sprites = new Dictionary<string, SpriteFrame>();

        public Dictionary<string, Mapping_Image> _image_mapping_data = new Dictionary<string, Mapping_Image>();
        /// <summary>
        /// Not allocated here: LevelMatrix.Level assigns it the grid that ReadLevel returns, and
        /// that grid also decides rows and cols.
        /// </summary>
        public int[,] virtualMatrix;
        /// <summary>
        /// ReInitialize sets every cell to -1; a freshly allocated array would hold 0 instead.
        /// </summary>
        public int[,] _bombMovesMatrix = new int[rows, cols];
        public bool[,] _Bubble_matrix = new bool[rows, cols];
        public bool[,] _is_adjacent_touch = new bool[rows, cols];
        public bool[,] _is_toy_matrix = new bool[rows, cols];
        public bool[,] _ufo_matrix = new bool[rows, cols];
        /// <summary>
        /// ReInitialize sets every cell of this grid and of borderMatrix_above to an empty string
        /// rather than leaving it null.
        /// </summary>
        public string[,] _crystal_animation = new string[rows, cols];
        public string[,] borderMatrix_above = new string[rows, cols];

        /// <summary>
        /// Level number to level id in Levels.txt; LevelPage reads the ids from the file.
        /// </summary>
        public int[] valid_levels = { 1 };

        #endregion

        #region Assets

        /// <summary>
        /// Fixed sizes. Initialize reads slots 2 and 13 of _assets directly.
        /// </summary>
        public Texture2D[] _assets = new Texture2D[34];
        public Texture2D[] _particle = new Texture2D[162];
        public Texture2D[] SpriteArray = new Texture2D[31];
        public Texture2D[] _animation_assets = new Texture2D[8];
        public Texture2D[] textCorner = new Texture2D[4];
        public Texture2D[] textShadows = new Texture2D[2];
        public Dictionary<string, Spine.SkeletonData> _skeletonData = new Dictionary<string, Spine.SkeletonData>();
        public string[] _spine_files = { "special_general", "danxiao_remove_1", "Hammer", "ui_tuto_hand" };
        /// <summary>
        /// Same order as _timer_bomb_moves_color_actual, so index 2 is "Blue" in one and Color.Blue
        /// in the other.
        /// </summary>
        public string[] _blocks_color = { "Red", "Yellow", "Blue", "Green", "Purple", "Orange" };
        public Color[] _timer_bomb_moves_color_actual = { Color.Red, Color.Yellow, Color.Blue, Color.Green, Color.Purple, Color.Orange };

        public AudioEffect brick = new AudioEffect("bricks", 1);
        public AudioEffect colored_brick = new AudioEffect("colored_brick", 1);
        public AudioEffect ice = new AudioEffect("glass", 2);
        public AudioEffect web = new AudioEffect("4_web", 1);

        #endregion

        #region Lists_Of_Board_Pieces

        /// <summary>
        /// LevelMatrix.AddTarget appends here and passes the current Count as the new target's
        /// index. The first target gets 0, the second 1.
        /// </summary>
        public List<Target> _list_of_target = new List<Target>();
        public List<Collect> _listOfCollect = new List<Collect>();
        public List<SuperNova_Particle_Effect> _supernova_particle_effects = new List<SuperNova_Particle_Effect>();
        public List<Block> _listOfMatchedBlock = new List<Block>();
        public List<Element> _list_of_elements = new List<Element>();
        public List<FixedGrid> _list_of_fixed_items = new List<FixedGrid>();
        public List<Xml_Animation> _xml_animations = new List<Xml_Animation>();
        public List<Xml_Animation> _xml_animations_to_complete = new List<Xml_Animation>();
        public List<MatrixUpdateObjects> _listOfMatrixUpdation = new List<MatrixUpdateObjects>();
        public List<Bowling_Board> _listOfBowling = new List<Bowling_Board>();
        public List<StackerRing> _listOfStack = new List<StackerRing>();
        public List<Statue> _listOfStatue = new List<Statue>();
        public List<Rotor> _listOfRotor = new List<Rotor>();
        public List<SwapObjects> _listofSwapObjects = new List<SwapObjects>();
        public List<NoMoreMatchSwap> _list_of_swap_elements = new List<NoMoreMatchSwap>();
        public List<Code_Files.Merge_Power_Action> _list_Of_Merge_Power = new List<Code_Files.Merge_Power_Action>();
        public List<Color_Blast> _list_of_color_blast = new List<Color_Blast>();
        public List<NewBlock> _list_of_new_created_blocks = new List<NewBlock>();
        public List<SpecialGemCreation> _listOfSpecialCreate = new List<SpecialGemCreation>();
        public List<SpineAnimation> _listOfSpineAnimations = new List<SpineAnimation>();
        public List<Tick> _list_of_tick = new List<Tick>();
        public List<JumpingMatrixObjects> _listOfJumping = new List<JumpingMatrixObjects>();
        public List<Teddy_Animation> teddy_animations = new List<Teddy_Animation>();
        public List<ShowPoints> listOfMovingScore = new List<ShowPoints>();
        public List<ProjectileMotion> listOfProjectileStone = new List<ProjectileMotion>();
        public List<Rocket> line_Bullets = new List<Rocket>();
        public List<MonoParticleEffect> mono_particle_effects = new List<MonoParticleEffect>();
        public List<Bubble_Shoot> items_to_shoot = new List<Bubble_Shoot>();
        public List<Point> _listOfIce = new List<Point>();
        public List<Point> treasureBorder = new List<Point>();

        #endregion

        #region Refill_Pool

        /// <summary>
        /// Piece names the refill may produce. For example, LevelMatrix adds "Move_Hat",
        /// "Move_Soap" or "Move_Block_Crystal" for levels 19, 24 and 20, and
        /// ReinitializeForLevelPage empties it before each level.
        /// </summary>
        public List<string> _random_indexes = new List<string>();
        public List<string> _pet_generate_indexes = new List<string>();
        /// <summary>
        /// AddColours appends a level's colours here, e.g. 1, 2, 3, 4 for any level built through
        /// Obstacles with no colours given.
        /// </summary>
        public List<int> _initial_indexes = new List<int>();
        public List<int> _crystal_indexes = new List<int>();
        public List<int> block_indexes = new List<int>();
        /// <summary>
        /// Caps keyed by piece name; level 19 sets "Move_Hat" to 2 and level 24 sets "Move_Soap" to
        /// 0.
        /// </summary>
        public Dictionary<string, int> _max_element_in_board = new Dictionary<string, int>();
        public Dictionary<string, int> _remaining_new_resource_count = new Dictionary<string, int>();
        public Dictionary<int, List<string>> specific_colmun_element = new Dictionary<int, List<string>>();
        public List<int> specific_column_for_toys = new List<int>();

        #endregion

        #region Powers

        /// <summary>
        /// One flag per entry of _power_titles; both arrays hold five slots.
        /// </summary>
        public bool[] is_power_active = new bool[5];
        public string[] _power_titles = { "Hammer", "Row Cleaner", "Column Cleaner", "Color Crystal", "Color Changer" };
        public string[] _power_description = new string[5];
        Point[] _star_xy = new Point[3];
        int[] _intersect_xy = new int[3];
        float bottom_powers_down_shift;

        #endregion

        /// <summary>
        /// One generator shared by every caller on this screen, created with the instance.
        /// </summary>
        public Random ran = new Random();
        string str_temp = "";

        #region Singleton

        /// <summary>
        /// Private, so the only way to get a GamePlay is through Instance; taps are the gesture
        /// this screen asks for.
        /// </summary>
        GamePlay()
        {
            myGestureType = GestureType.Tap;
        }

        public static GamePlay Instance
        {
            get
            {
                // The first read creates the screen and every later read returns that same object.
                if (gamePage == null)
                {
                    gamePage = new GamePlay();
                }
                return gamePage;
            }
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Creates what Update and Draw use on every level; called once when the screen is first
        /// shown and again by the summary's retry.
        /// </summary>
        public override void Initialize()
        {
            // Objects reused across levels; ReInitialize only resets their positions and tweens,
            // it does not recreate them.
            _butter_fly = new Xml_Animation(0, 0, "effects_ladybugEffect_", true, false);
            _ice_shine = new Xml_Animation(0, 0, "gems_icedidle_", true, false);
            _tweenObject = new TweenObject();
            _tweenObjectMovement = new TweenObject();
            // Takes whatever _assets[2] and _assets[13] hold at this moment, so textures loaded
            // into those slots later are not picked up.
            _achievement_text = new TweenTexture2D(_assets[2], new Vector2(240, 400), new Vector2(0, 0), 0, Color.White);
            _crystal_star = new TweenTexture2D(_assets[13], new Vector2(0, 0), new Vector2(0, 0), 0, Color.White, "Move_Block_Crystal1");
            _hand_spine = new GamePets("ui_tuto_hand");
            base.Initialize();
        }

        /// <summary>
        /// Empties everything a level leaves behind, before LevelMatrix fills the next one.
        /// </summary>
        public void ReinitializeForLevelPage()
        {
            // LevelMatrix.Level clears this list again before adding the level's targets.
            _list_of_target.Clear();
            _random_indexes.Clear();
            _pet_generate_indexes.Clear();
            _initial_indexes.Clear();
            _crystal_indexes.Clear();
            block_indexes.Clear();
            _max_element_in_board.Clear();
            _remaining_new_resource_count.Clear();
            specific_colmun_element.Clear();
            specific_column_for_toys.Clear();
            // Reset before LevelMatrix.Level runs. Level 30 sets rotor_leaf to 4 before its
            // AddTarget, so its Target receives 4, while any level that does not set it passes 0.
            rotor_leaf = 0;
            stack_ring_count = 0;
            // Only level 17 sets a value here (15); every other level starts at 0.
            _bombMovesCount = 0;
            helpTextNumber = 0;
            isDrawHelp = false;
            max_counter_for_toys = 0;
            pet_rescued_count = 0;
        }

        /// <summary>
        /// Builds the board of the current level. The pause menu's restart calls only this, so the
        /// level is read again from LevelMatrix and Levels.txt every time.
        /// </summary>
        public override void ReInitialize()
        {
            // levelNumber counts from 1, so it must lie between 1 and valid_levels.Length. With
            // the default { 1 }, level 1 maps to id 1.
            int level_id = valid_levels[levelNumber - 1];
            // Must come before Level, which refills the very pools cleared here.
            ReinitializeForLevelPage();
            // Level sets rows and cols from the grid's dimensions, so the allocations below take
            // the new level's size.
            LevelMatrix.Instance.Level(level_id, ReadLevel(level_id));

            _matrix = new string[rows, cols];
            _block_type_matrix = new string[rows, cols];
            _bombMovesMatrix = new int[rows, cols];
            _Bubble_matrix = new bool[rows, cols];
            _is_adjacent_touch = new bool[rows, cols];
            _is_toy_matrix = new bool[rows, cols];
            _ufo_matrix = new bool[rows, cols];
            _crystal_animation = new string[rows, cols];
            borderMatrix_above = new string[rows, cols];
            // Bool grids stay false and _matrix stays null per cell; only these four grids get
            // explicit defaults.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    _bombMovesMatrix[i, j] = -1;
                    _crystal_animation[i, j] = "";
                    _block_type_matrix[i, j] = "";
                    borderMatrix_above[i, j] = "";
                }
            }
            ClearBoardLists();
            UpdateConfiguration();

            // Runs after ClearBoardLists, so pieces created while the string matrix is built are
            // added to empty lists.
            Create_String_Matrix();
            CalculateTargetCounting();
            Add_Random_Indexes();
            ReadBorder(level_id);
            UpdateBackground();
            UpdateConfiguration();

            // Each pre-level booster the player switched on is placed on a random block. Its flag
            // is then cleared, so a restart does not place it again unless the player chooses it
            // anew.
            for (int i = 0; i < LevelPage.Instance.is_active_power.Length; i++)
            {
                if (LevelPage.Instance.is_active_power[i])
                {
                    // Reset before each booster, so every booster's placement counts from zero.
                    _generated_ball = 0;
                    Generate_Matrix_Values_On_Random_Block(LevelPage.pre_level_boosters[i]);
                    LevelPage.Instance.is_active_power[i] = false;
                }
            }

            // virtualMoves starts equal to the level's move budget from LevelMatrix.
            moves = LevelMatrix.Instance.moves;
            virtualMoves = moves;
            levelScore = 0;
            levelStar = 0;
            starCount = 0;
            bar_length = 0;
            // -1 lies outside the five power slots, so no power starts selected.
            power_selected = -1;
            is_cube_color_change = false;
            is_rocket_tool = false;
            is_cross_rocket = false;
            canSetMoveindexMatrix = false;
            canFinalTry = false;
            isGameSummaryPage = false;
            is_user_rewarded = false;
            GameSummary.isLevelComplete = false;
            isRearrangementDone = false;
            canGoFurther = false;
            canDetectTouch = false;
            noMoreMatch = false;
            movesBonus = false;
            showMovesBonusText = false;
            show_you_win_text = false;
            can_skip_level = false;
            is_all_blast = false;
            isCrystalChange = false;
            isCreateIce = false;
            _DrawHelp = false;
            canMove = false;
            delayForGoal = 0;
            Element.currentColor = "";

            isGoalScreen = true;
            // Stops any tween still running on _tweenObject from a previous run, so a restart does
            // not stack two animations on it.
            screenManager.tweenManager.killTarget(_tweenObject);
            _tweenObject.Location = new Vector2(-300, 1);
            // Animates tween value 0 from the location set above to 130 over 0.8 seconds;
            // easeOutBack overshoots slightly before settling.
            Tween.to(_tweenObject, 0, 0.8f).target(130f).ease(TweenEquations.easeOutBack).start(screenManager.tweenManager);
            base.ReInitialize();
        }

        /// <summary>
        /// Empties every list of live board pieces and resets the static counters on NewBlock and
        /// FixedGrid. Being static, those counters would otherwise carry one level's values into
        /// the next.
        /// </summary>
        void ClearBoardLists()
        {
            _listOfCollect.Clear();
            _supernova_particle_effects.Clear();
            _listOfMatchedBlock.Clear();
            _list_of_elements.Clear();
            _list_of_fixed_items.Clear();
            _xml_animations.Clear();
            _xml_animations_to_complete.Clear();
            _listOfMatrixUpdation.Clear();
            _listOfBowling.Clear();
            _listOfStack.Clear();
            _listOfStatue.Clear();
            _listOfRotor.Clear();
            _listofSwapObjects.Clear();
            _list_of_swap_elements.Clear();
            _list_Of_Merge_Power.Clear();
            _list_of_color_blast.Clear();
            _list_of_new_created_blocks.Clear();
            _listOfSpecialCreate.Clear();
            _listOfSpineAnimations.Clear();
            _list_of_tick.Clear();
            _listOfJumping.Clear();
            teddy_animations.Clear();
            listOfMovingScore.Clear();
            listOfProjectileStone.Clear();
            line_Bullets.Clear();
            mono_particle_effects.Clear();
            items_to_shoot.Clear();
            _listOfIce.Clear();
            treasureBorder.Clear();
            // Every entry of the static NewBlock._gap goes back to 0 regardless of the new level's
            // column count.
            for (int a = 0; a < NewBlock._gap.Length; a++)
            {
                NewBlock._gap[a] = 0;
            }
            // Restarts the shared counter, so the next level's fixed items count from 0 again.
            FixedGrid.object_index_counter = 0;
        }

        #endregion
    }
}
