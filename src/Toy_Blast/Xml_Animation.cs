/*
 * Plays frame-by-frame sprite animations, either centred on a board cell or at a given point. Each
 * constructor turns a string key into a frame-name prefix, a texture slot, a frame range
 * (start_index to maxIndex, inclusive) and a hold time per frame. It also sets a draw scale and
 * tint. The update methods share one delay-then-advance step and differ only in what happens after
 * the last frame: remove with side effects, loop, reset and signal, or just signal. Removal takes
 * the caller's position of this object in a GamePlay list, so callers must pass the right index.
 * The draw methods build the key name + index and look up the source rectangle, angle and origin
 * in GamePlay._sprites.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using TweenEngine;
using MonoGame.Extended.Particles.Modifiers;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace Toy_Blast
{
    class Xml_Animation : Shared.StaticThing
    {
        /// <summary>
        /// Point the frame is drawn at, used as the sprite origin's screen location, not its
        /// top-left corner.
        /// </summary>
        private Vector2 position;
        /// <summary>
        /// Frame-name prefix; the sprite key drawn is this plus the current index, e.g. "dianhu_"
        /// and index 7 give "dianhu_7". Update(int) and UpdateForComplete also compare it by value,
        /// so remapping a key changes which end-of-animation actions fire.
        /// </summary>
        private string animation_name;
        private Color _color = Color.White;
        /// <summary>
        /// Current frame number, kept between start_index and maxIndex by the update methods.
        /// </summary>
        private int index;
        /// <summary>
        /// Last frame number, inclusive, so an animation has maxIndex - start_index + 1 frames
        /// (citiexi_: 1..20 is 20 frames).
        /// </summary>
        private int maxIndex;
        /// <summary>
        /// Counts calls spent on the current frame; reset to 0 each time the frame advances.
        /// </summary>
        private int delay;
        /// <summary>
        /// The frame advances once every maxdelay + 1 update calls, so 0 advances every call and 3
        /// holds each frame for four calls. Cases that do not assign it keep this initial 3.
        /// </summary>
        private int maxdelay = 3;
        /// <summary>
        /// Index into GamePlay.Instance._animation_assets choosing the texture that holds this
        /// animation's frames.
        /// </summary>
        private int sprite_index;
        private bool isComplete;
        public bool is_move_with_matrix;
        /// <summary>
        /// Uniform draw scale for Draw(SpriteBatch). Update(int) also reads it to single out the
        /// 4.5 bomb_effect, and Update() sets it to 0 when a cycle ends.
        /// </summary>
        private float scale;
        /// <summary>
        /// Set when the constructor's value is neither an animation key nor a Move_Block name.
        /// Update(int) then removes the object on its first call and Draw(SpriteBatch) skips it.
        /// </summary>
        private bool can_remove;
        /// <summary>
        /// First frame number; index starts here and loops or resets back to it.
        /// </summary>
        private int start_index;
        /// <summary>
        /// Multiplier on the frame origin's Y in Draw(SpriteBatch); every constructor sets it to 1,
        /// leaving the origin unchanged.
        /// </summary>
        private int ycenter;
        /// <summary>
        /// for drawing Animation 
        /// </summary> 
        public Xml_Animation(int _row, int _col, string matrix_value, bool is_animation_name = false, bool move_with_matrix = false)
        {
            // Centre of cell (_row, _col): left gap plus whole cells plus half a cell. For
            // example, leftGap 20, imageWidth 80 and column 2 give x = 20 + 160 + 40 = 220.
            position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            // Default for the cases below that do not set their own scale.
            scale = 1f;
            is_move_with_matrix = move_with_matrix;
			ycenter = 1;
            // When the value is an animation key, it selects the settings below. A key matching no
            // case keeps start_index, maxIndex and sprite_index at 0 and maxdelay at 3, so it
            // shows the single frame name + "0".
            if (is_animation_name)
            {
                animation_name = matrix_value;
                switch (matrix_value)
                {
                    
                    // Scale 0 makes this run invisible under Draw(SpriteBatch); it works as a
                    // timer whose last frame triggers All_Blast_Action in Update(int).
                    case "citiexi_":
                        {
                            sprite_index = 6;
                            start_index = 1;
                            maxIndex = 20;
                            maxdelay = 1;
                            scale = 0f;
                            break;
                        }
                    case "smoke_break":
                        {
                            // The key is only a lookup name; the frames drawn come from a
                            // different prefix, replacing the value set above.
                            animation_name = "effects_magicBallBreak_";
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 17;
                            maxdelay = 0;
                            scale = 0.5f;
                            break;
                        }
                    case "logo":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 12;
                            // Holds each of frames 1..12 for 39 calls, so one full pass takes 468
                            // calls.
                            maxdelay = 38;
                            scale = 0.5f;
                            break;
                        }
                    case "star_anim":
                        {
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 6;
                            maxdelay = 3;
                            scale = 0.5f;
                        }
                        break;
                    case "currentLevelMarker_0":
                        {
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 9;
                            maxdelay = 1;
                            scale = 1f;
						}
						break;
                    case "effects_ladybugEffect_":
                        {
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 6;
                            maxdelay = 3;
                            scale = 0.84f;
                            break;
                        }
                    case "gems_icedidle_":
                        {
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 29;
                            maxdelay = 1;
                            scale = 0.84f;
                            break;
                        }
                    case "virus":
                        {
                            // Key remapped to another frame prefix with a small scale of 0.1.
                            animation_name = "gems_virusGenerator_";
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 12;
                            maxdelay = 0;
                            scale = 0.1f;
                            break;
                        }
                    case "ice_create":
                        {
                            // Key remapped to a different prefix from the "virus" case, with 35
                            // frames (0..34).
                            animation_name = "gems_virus_";
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 34;
                            maxdelay = 0;
                            scale = 0.1f;
                            break;
                        }
                    case "mutongzha_":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 30;
                            maxdelay = 0;
                            scale = 2.5f;
                            break;
                        }
                    // No scale is set here, so it draws at the default 1.
                    case "dianhu_":
                        {
                            sprite_index = 5;
                            start_index = 0;
                            maxIndex = 29;
                            maxdelay = 0;
                            break;
                        }
                    case "dungeon1_boom_":
                        {
                            // maxdelay is not assigned, so the initial 3 applies and each frame is
                            // held for four calls.
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 6;
                            break;
                        }
                    case "dungeon1_circle_":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 8;
                            scale = 0.4f;
                            maxdelay = 1;
                            break;
                        }
                    case "dungeon1_shine_":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 5;
                            maxdelay = 1;
                            break;
                        }
                    case "lightning_0":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 8;
                            break;
                        }
                    case "cross":
                        {
                            // This key and the next three share the bomb_effect frames 1..12 and
                            // differ only in scale. Because Update(int) treats bomb_effect at
                            // exactly 4.5 as move_big_bomb, giving another case that scale would
                            // also end the game.
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 0;
                            animation_name = "bomb_effect";
                            scale = 2f;
                        }
                        break;
                    case "big_bomb":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 0;
                            scale = 5f;
                            animation_name = "bomb_effect";
                        }
                        break;
                    case "move_big_bomb":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 0;
                            // The scale 4.5 is what Update(int) checks before calling FailedGame
                            // when this animation finishes.
                            scale = 4.5f;
                            animation_name = "bomb_effect";
                        }
                        break;
                    case "move_bomb_small":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 0;
                            scale = 0.6f;
                            animation_name = "bomb_effect";
                        }
                        break;
                    case "rainbow":
                        {
                            sprite_index = 3;
                            start_index = 1;
                            maxIndex = 21;
                            maxdelay = 1;
                        }
                        break;
                    case "back":
                        {
                            sprite_index = 3;
                            start_index = 1;
                            maxIndex = 31;
                            maxdelay = 0;
                            scale = 0.5f;
                        }
                        break;
                    case "bubble":
                        {
                            sprite_index = 2;
                            start_index = 0;
                            maxIndex = 46;
                            maxdelay = 0;
                            // Same tint as the field's initial value, so the colour is unchanged.
                            _color = Color.White;
                            scale = 1f;
                        }
                        break;
                    case "color_blast_hover":
                        {
                            sprite_index = 2;
                            start_index = 0;
                            maxIndex = 14;
                            maxdelay = 1;
                            _color = Color.White;
                            scale = 1f;
                        }
                        break;
                    case "ba":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 25;
                            maxdelay = 0;
                        }
                        break;
                    // The three keys share one frame range; animation_name stays the key itself,
                    // so each plays its own frame set.
                    case "c1_":
                    case "c2_":
                    case "c3_":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 13;
                            maxdelay = 0;
                        }
                        break;
                    case "ir":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 14;
                            maxdelay = 0;
                        }
                        break;
                    case "ll":
                        {
                            sprite_index = 0;
                            // This sequence starts at frame 2, so it has 25 frames (2..26).
                            start_index = 2;
                            maxIndex = 26;
                            maxdelay = 0;
                        }
                        break;
                    case "star_effect":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 21;
                            maxdelay = 5;
                        }
                        break;
                    case "top_star":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 11;
                            maxdelay = 1;
                        }
                        break;
                    case "placeholder":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 20;
                            maxdelay = 1;
                            // Tints every frame of this animation green.
                            _color = Color.Green;
                        }
                        break;
                    case "rainbow_new":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 1;
                        }
                        break;
                    case "acorn_explosion_":
                        {
                            // Key remapped to the "zhenzi_" frame prefix.
                            animation_name = "zhenzi_";

                            sprite_index = 7;
                            start_index = 1;
                            maxIndex = 14;
                            maxdelay = 0;
                            scale = 0.5f;
                        }
                        break;
                    case "break_cage_animation_":
                        {
                            sprite_index = 4;
                            start_index = 0;
                            maxIndex = 35;
                            maxdelay = 0;
                            scale = 0.6f;
                        }
                        break;
                    case "iron_cage_explode_animation_":
                        {
                            // Key remapped to the "gems_iced_" frame prefix at scale 0.7.
                            animation_name = "gems_iced_";

                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 17;
                            maxdelay = 0;
                            scale = 0.7f;
                        }
                        break;




                }
            }
            else
            {
                // Without an animation key, only the six Move_Block values produce an animation,
                // all playing the same Red1_Anim_ frames 1..40. Any other value marks the object
                // for removal and leaves animation_name null.
                if (matrix_value == "Move_Block1" ||
                        matrix_value == "Move_Block2" ||
                        matrix_value == "Move_Block3" ||
                        matrix_value == "Move_Block4" ||
                         matrix_value == "Move_Block5" ||
                        matrix_value == "Move_Block6"
                    )
                {
                    animation_name = "Red1_Anim_";
                    sprite_index = 6;
                    start_index = 1;
                    maxIndex = 40;
                    maxdelay = 0;
                    scale = 1.5f;


                }
                else can_remove = true;

            }

            // Set after the switch so playback begins at whatever start_index the chosen case
            // assigned.
            index = start_index;
        }
        /// <summary>
        /// for drawing effect Animation 
        /// </summary> 
        public Xml_Animation(int _row, int _col, string matrix_value, Color color)
        {
            // Same cell-centre placement as the first constructor.
            position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            scale = 1f;
            // Effect animations built here always report false for following the board.
            is_move_with_matrix = false;
            ycenter = 1;

            animation_name = matrix_value;
            // Only two keys are recognised; for any other value the caller's colour is ignored and
            // the frame settings stay at their defaults.
            switch (matrix_value)
            {
                case "smoke_break":
                    {
                        animation_name = "effects_magicBallBreak_";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 17;
                        maxdelay = 0;
                        scale = 0.55f;
                        // The caller's colour tints the effect instead of the default white.
                        _color = color;
                        break;
                    }
                // Plays effects_removeEffect_0 frames 0..9, so drawn keys run
                // "effects_removeEffect_00" to "effects_removeEffect_09".
                case "remove":
                    {
                        animation_name = "effects_removeEffect_0";
                        sprite_index = 3;
                        start_index = 0;
                        maxIndex = 9;
                        maxdelay = 0;
                        scale = 1.4f;
                        _color = color;
                        break;
                    }
            }
            index = start_index;
        }

        /// <summary>
        /// for drawing Animation 
        /// </summary> 
        public Xml_Animation(Vector2 _position, string matrix_value, bool is_animation_name = false)
        {
            // Placed at an explicit point instead of a cell, and is_move_with_matrix keeps its
            // default false.
            position = _position;
            scale = 1f;
            ycenter = 1;
            // The key set here is separate from the first constructor's. For example "cross" maps
            // to frames 23..30 of "mutongzuhezha1_" rather than to bomb_effect, and "c1_" to "c3_"
            // draw at 1.5 instead of 1.
            if (is_animation_name)
            {
                animation_name = matrix_value;
                switch (matrix_value)
                {
                    case "dianhu_":
                        {
                            sprite_index = 5;
                            start_index = 0;
                            maxIndex = 29;
                            maxdelay = 0;
                            break;
                        }
                    case "dungeon1_boom_":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 6;
                            break;
                        }
                    case "dungeon1_circle_":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 8;
                            scale = 0.4f;
                            maxdelay = 1;
                            break;
                        }
                    case "dungeon1_shine_":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 5;
                            maxdelay = 1;
                            break;
                        }
                    // Key available only through this constructor.
                    case "cloningMachineRings_":
                        {
                            sprite_index = 3;
                            start_index = 0;
                            maxIndex = 11;
                            scale = 0.5f;
                            maxdelay = 1;
                            break;
                        }
                    case "lightning_0":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 8;
                            break;
                        }
                    case "cross":
                        {
                            sprite_index = 1;
                            // Starts at frame 23, so this plays the eight frames 23..30.
                            start_index = 23;
                            maxIndex = 30;
                            maxdelay = 1;
                            animation_name = "mutongzuhezha1_";
                        }
                        break;
                    case "rainbow":
                        {
                            sprite_index = 3;
                            start_index = 1;
                            maxIndex = 21;
                            maxdelay = 1;
                        }
                        break;
                    // Key available only here; it reuses the bomb_effect frames at scale 2, like
                    // "cross" in the first constructor.
                    case "stack_board":
                        {
                            sprite_index = 1;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 0;
                            animation_name = "bomb_effect";
                            scale = 2f;
                        }
                        break;
                    case "back":
                        {
                            sprite_index = 3;
                            start_index = 1;
                            maxIndex = 31;
                            maxdelay = 0;
                            scale = 0.5f;
                        }
                        break;
                    case "bubble":
                        {
                            sprite_index = 2;
                            // With an empty prefix the sprite key is the bare number, so frames
                            // are looked up as "10000" to "10047".
                            start_index = 10000;
                            maxIndex = 10047;
                            maxdelay = 0;
                            animation_name = "";
                            // Tints this bubble variant sky blue at half size, unlike the white
                            // full-size bubble of the first constructor.
                            _color = Color.SkyBlue;
                            scale = 0.5f;
                        }
                        break;
                    case "ba":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 25;
                            maxdelay = 0;
                        }
                        break;
                    case "c1_":
                    case "c2_":
                    case "c3_":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 13;
                            maxdelay = 0;
                            scale = 1.5f;
                        }
                        break;
                    case "ir":
                        {
                            sprite_index = 0;
                            start_index = 1;
                            maxIndex = 14;
                            maxdelay = 0;
                        }
                        break;
                    case "ll":
                        {
                            sprite_index = 0;
                            start_index = 2;
                            maxIndex = 26;
                            maxdelay = 0;
                        }
                        break;
                    case "star_effect":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 21;
                            maxdelay = 5;
                        }
                        break;
                    case "top_star":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 11;
                            maxdelay = 1;
                        }
                        break;
                    case "placeholder":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 20;
                            maxdelay = 1;
                            _color = Color.Green;
                        }
                        break;
                    case "rainbow_new":
                        {
                            sprite_index = 5;
                            start_index = 1;
                            maxIndex = 12;
                            maxdelay = 1;
                        }
                        break;

                    case "acorn_explosion_":
                        {
                            animation_name = "zhenzi_";

                            sprite_index = 7;
                            start_index = 1;
                            maxIndex = 14;
                            maxdelay = 0;
                            scale = 0.5f;
                        }
                        break;
                }
            }
            else
            {
                // Same Move_Block rule as the first constructor: the six names play Red1_Anim_,
                // and any other value is marked for removal.
                if (matrix_value == "Move_Block1" ||
                       matrix_value == "Move_Block2" ||
                       matrix_value == "Move_Block3" ||
                       matrix_value == "Move_Block4" ||
                        matrix_value == "Move_Block5" ||
                       matrix_value == "Move_Block6"
                   )
                {
                    animation_name = "Red1_Anim_";
                    sprite_index = 6;
                    start_index = 1;
                    maxIndex = 40;
                    maxdelay = 0;
                    scale = 1.5f;


                }
                else can_remove = true;

            }
            // Sets the first frame once the chosen case has set start_index.
            index = start_index;
        }

        /// <summary>
        /// Advances an animation held in GamePlay.Instance._xml_animations, where remove is this
        /// object's position in that list. Passing -1 makes it loop instead of being removed. Each
        /// RemoveAt shifts later entries down by one, so the caller's iteration has to account for
        /// the removed slot.
        /// </summary>
        public void Update(int remove)
        {
            // Objects built from an unrecognised non-key value never play; they leave the list on
            // their first update.
            if (can_remove)
            {
                GamePlay.Instance._xml_animations.RemoveAt(remove);
                return;
            }
            // Hold phase: with maxdelay 1 the frame stays for two calls, the first only counting
            // delay up to 1.
            if (delay < maxdelay)
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (index < maxIndex)
                {
                    index++;
                }
                else
                {
                    // At the last frame, -1 restarts the loop from start_index. Any other index
                    // ends the animation: it fires any end action, then removes the object.
                    if (remove != -1)
                    {
                        // Compared against the final name; citiexi_ is not remapped, so it matches
                        // its own key and starts the board-wide blast once its invisible run ends.
                        if (animation_name == "citiexi_")
                        {
                            GamePlay.Instance.All_Blast_Action();
                        }
                        else if (animation_name == "bomb_effect" && scale == 4.5f)
                        {
                            GamePlay.Instance.FailedGame();
                        }
                        // Removal comes after the end actions, so those calls still see this
                        // object in the list.
                        GamePlay.Instance._xml_animations.RemoveAt(remove);
                    }
                    else
                    {
                        index = start_index;
                    }
                }
            }
        }
        /// <summary>
        /// Plays one cycle and reports its end. For start 0, max 6 and maxdelay 3, calls 4, 8 and
        /// so on up to 24 advance to frames 1..6. Call 28 finds the last frame and returns true.
        /// </summary>
        public bool Update()
        {
            if (delay < maxdelay)
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (index < maxIndex)
                {
                    index++;
                }
                else
                {
                    // Rewinds for another pass but zeroes scale, so Draw(SpriteBatch) shows
                    // nothing afterwards until something else sets the scale. The Draw overloads
                    // that take a scale argument are not affected.
                    index = start_index;
                    scale = 0;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Like Update() but stays on the last frame. After the first true, delay restarts, so it
        /// returns true again every maxdelay + 1 calls; with maxdelay 0 that is every call.
        /// </summary>
        public bool UpdateTillEnd()
        {
            if (delay < maxdelay)
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (index < maxIndex)
                {
                    index++;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Restarts playback from the first frame. It does not restore a scale zeroed by Update().
        /// </summary>
        public void Reset()
        {
            delay = 0;
            index = start_index;
        }
        /// <summary>
        /// Draws the current frame with the stored position, scale and tint. The origin is the
        /// frame's centre with Y scaled by ycenter, and the layer depth is 0.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (can_remove) return;

            string _image_name = animation_name + index.ToString();
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index],
                    position,
                    GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle, new Vector2(GamePlay._sprites[_image_name].center.X, GamePlay._sprites[_image_name].center.Y * ycenter),
                    scale, SpriteEffects.None, 0);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 extra_position)
        {
            if (can_remove) return;
        }

        /// <summary>
        /// The parameters named position and scale hide the fields here, so this draws at the
        /// caller's point and size. The caller's rotation is added to the frame's own angle. Unlike
        /// Draw(SpriteBatch), it does not check can_remove and does not apply ycenter.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float rotation, Vector2 position, float scale)
        {
            string _image_name = animation_name + index.ToString();
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index],
                    position,
                    GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle + rotation, GamePlay._sprites[_image_name].center,
                    scale, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Same as the previous overload, but the Vector2 scale allows different horizontal and
        /// vertical stretch.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float rotation, Vector2 position, Vector2 scale)
        {
            string _image_name = animation_name + index.ToString();
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index],
                    position,
                    GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle + rotation, GamePlay._sprites[_image_name].center,
                    scale, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Uses the caller's origin in place of the frame's stored centre, so rotation and scaling
        /// pivot around that point.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float rotation, Vector2 position, float scale, Vector2 center)
        {
            string _image_name = animation_name + index.ToString();
            spriteBatch.Draw(GamePlay.Instance._animation_assets[sprite_index],
                    position,
                    GamePlay._sprites[_image_name]._source, _color, GamePlay._sprites[_image_name].angle + rotation, center,
                    scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Plays once for an entry in GamePlay.Instance._xml_animations_to_complete, where remove
        /// is its index there, and never loops. After the last frame it runs the egg end action if
        /// the name matches, then removes itself.
        /// </summary>
        internal void UpdateForComplete(int remove)
        {

            if (delay < maxdelay)
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (index < maxIndex)
                {
                    index++;
                }
                else
                {
                    // No case above assigns this name. It arrives as an unlisted key, which keeps
                    // the defaults: frame 0 only, held for four calls.
                    if (this.animation_name == "broke_egg2_0")
                    {
                        int resource_index = -1;
                        // If a "Chicken" collection target exists, a Collect flies from this
                        // position toward the returned resource slot. Otherwise a particle effect
                        // plays at this spot.
                        if (GamePlay.Instance.ResourcesToCollect("Chicken", out resource_index))
                            GamePlay.Instance._listOfCollect.Add(new Collect(position, resource_index, 13, "Chicken", 1f, 0));
                        else
                            GamePlay.Instance._supernova_particle_effects.Add(new Code_Files.SuperNova_Particle_Effect("Chicken", this.position));
                    }
                    // Removal happens last, after any collect or particle effect has been queued.
                    GamePlay.Instance._xml_animations_to_complete.RemoveAt(remove);
                }
            }


        }
    }
}
