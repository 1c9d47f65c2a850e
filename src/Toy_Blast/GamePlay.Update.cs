/*
 * Advances and lays out the play screen of a tile-matching board game that is stored as a grid of
 * cell names (_matrix). It turns cell names into one entry per element kind, finds border points
 * under columns, loads Spine skeletons and textures, and runs the per-frame update. Update steps
 * every active animation list, writes tiles back into the grid once they land, and alternates
 * between the goal-screen intro and normal play. UpdateConfiguration sets the board metrics
 * (leftGap, upperGap, imageWidth, imageHeight) that Update uses to turn screen positions back into
 * grid cells. _tweenObject is shared: its X location drives both the goal intro and the crystal
 * colour change.
 */
using Android.Content.PM;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.IO;
using Android.Content.Res;
using Shared;
using Spine;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using Panda_Farm_Rescue.Toy_Blast_Mode;
using GameTime = Microsoft.Xna.Framework.GameTime;
using Point = Microsoft.Xna.Framework.Point;
using Rectangle = Microsoft.Xna.Framework.Rectangle;
using Plugin.InAppBilling;
using Pet_Blast_Rescue.Script.Code_Files;
using TweenAccesors;
using TweenEngine;
using Timer = System.Timers.Timer;

namespace Toy_Blast
{
    internal sealed partial class GamePlay : GameScreen
    {
        /// <summary>
        /// Maps a grid cell name to the element kind it belongs to and adds one instance of that
        /// kind to _list_of_elements. Several names share one kind: Move_Jar1 and Fixed_Jar6 both
        /// map to ColoredJar. Each branch checks InElementList first, so a level full of jars still
        /// yields a single ColoredJar entry. Names that match no branch are ignored and nothing is
        /// added.
        /// </summary>
        private void AddToElementList(string matrix_value)
        {
            if (matrix_value == "Move_Beach" || matrix_value == "Fixed_Beach")
            {
                if (!InElementList("BeachBall"))
                {
                    _list_of_elements.Add(new BeachBall("BeachBall"));
                }
                return;
            }
            else if (matrix_value == "Move_Gum")
            {
                if (!InElementList("BubbleGum"))
                {
                    _list_of_elements.Add(new BubbleGum("BubbleGum"));
                }
                return;
            }
            else if (matrix_value == "Move_Fly_Lock1" || matrix_value == "Move_Fly_Lock2" || matrix_value == "Move_Fly_Lock3" || matrix_value == "Move_Fly_Lock4" || matrix_value == "Move_Fly_Lock5" || matrix_value == "Move_Fly_Lock6")
            {
                if (!InElementList("ButterflyLock"))
                {
                    _list_of_elements.Add(new ButterflyLock("ButterflyLock"));
                }
                return;
            }
            else if (matrix_value == "Move_Cat_Close" || matrix_value == "Move_Cat_Open")
            {
                if (!InElementList("CatBox"))
                {
                    _list_of_elements.Add(new CatBox("CatBox"));
                }
                return;
            }
            else if (matrix_value == "Move_Jar1" || matrix_value == "Move_Jar2" || matrix_value == "Move_Jar3" || matrix_value == "Move_Jar4" || matrix_value == "Move_Jar5" || matrix_value == "Move_Jar6" || matrix_value == "Fixed_Jar1" || matrix_value == "Fixed_Jar2" || matrix_value == "Fixed_Jar3" || matrix_value == "Fixed_Jar4" || matrix_value == "Fixed_Jar5" || matrix_value == "Fixed_Jar6")
            {
                if (!InElementList("ColoredJar"))
                {
                    _list_of_elements.Add(new ColoredJar("ColoredJar"));
                }
                return;
            }
            else if (matrix_value == "Move_Duck_Yes" || matrix_value == "Move_Duck_No")
            {
                if (!InElementList("Duck"))
                {
                    _list_of_elements.Add(new Duck("Duck"));
                }
                return;
            }
            else if (matrix_value == "Move_Easter_Egg" || matrix_value == "Move_Chocolate_Egg" || matrix_value == "Fixed_Easter_Egg")
            {
                if (!InElementList("EasterEgg"))
                {
                    _list_of_elements.Add(new EasterEgg("EasterEgg"));
                }
                return;
            }
            else if (matrix_value == "Move_Shell")
            {
                if (!InElementList("EmptyBottle"))
                {
                    _list_of_elements.Add(new EmptyBottle("EmptyBottle"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Bowling")
            {
                if (!InElementList("FixedBowling"))
                {
                    _list_of_elements.Add(new FixedBowling("FixedBowling"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Brick" || matrix_value == "Fixed_Brick_Layer_One" || matrix_value == "Fixed_Brick_Layer_Two" || matrix_value == "Fixed_Brick_Layer_Three" || matrix_value == "Fixed_Brick_Layer_Four")
            {
                if (!InElementList("FixedBrick"))
                {
                    _list_of_elements.Add(new FixedBrick("FixedBrick"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Brick_Block1" || matrix_value == "Fixed_Brick_Block2" || matrix_value == "Fixed_Brick_Block3" || matrix_value == "Fixed_Brick_Block4" || matrix_value == "Fixed_Brick_Block5" || matrix_value == "Fixed_Brick_Block6")
            {
                if (!InElementList("ColoredBrick"))
                {
                    _list_of_elements.Add(new FixedColoredBrick("ColoredBrick"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Ice" || matrix_value == "Fixed_Cage_Ice")
            {
                if (!InElementList("FixedIce"))
                {
                    _list_of_elements.Add(new FixedIce("FixedIce"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Metal")
            {
                if (!InElementList("FixedMetal"))
                {
                    _list_of_elements.Add(new FixedMetal("FixedMetal"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Ring")
            {
                if (!InElementList("FixedRing"))
                {
                    _list_of_elements.Add(new FixedRing("FixedRing"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Rotor")
            {
                if (!InElementList("FixedRotor"))
                {
                    _list_of_elements.Add(new FixedRotor("FixedRotor"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Stack")
            {
                if (!InElementList("FixedStack"))
                {
                    _list_of_elements.Add(new FixedStack("FixedStack"));
                }
                return;
            }
            else if (matrix_value == "Move_Toy_One" || matrix_value == "Move_Toy_Two" || matrix_value == "Move_Toy_Three" || matrix_value == "Move_Toy_Four" || matrix_value == "Fixed_Toy_One" || matrix_value == "Fixed_Toy_Two" || matrix_value == "Fixed_Toy_Three" || matrix_value == "Fixed_Toy_Four")
            {
                if (!InElementList("FixedToy"))
                {
                    _list_of_elements.Add(new FixedToy("FixedToy"));
                }
                return;
            }
            else if (matrix_value == "Move_Hat1" || matrix_value == "Move_Hat2" || matrix_value == "Move_Hat3" || matrix_value == "Move_Hat4" || matrix_value == "Move_Hat5" || matrix_value == "Move_Hat6")
            {
                if (!InElementList("MagicHat"))
                {
                    _list_of_elements.Add(new MagicHat("MagicHat"));
                }
                return;
            }
            else if (matrix_value == "Move_Pig_Bank" || matrix_value == "Fixed_Pig_Bank" || matrix_value == "Move_Thief_Pig" || matrix_value == "Fixed_Thief_Pig")
            {
                if (!InElementList("PiggyBank"))
                {
                    _list_of_elements.Add(new PiggyBank("PiggyBank"));
                }
                return;
            }
            else if (matrix_value == "Move_Pumpkin_One" || matrix_value == "Fixed_Pumpkin_One")
            {
                if (!InElementList("Pumpkin"))
                {
                    _list_of_elements.Add(new Pumpkin("Pumpkin"));
                }
                return;
            }
            else if (matrix_value == "Move_Soap")
            {
                if (!InElementList("Soap"))
                {
                    _list_of_elements.Add(new Soap("Soap"));
                }
                return;
            }
            else if (matrix_value == "Move_Ufo_One" || matrix_value == "Move_Ufo_Two")
            {
                if (!InElementList("Ufo"))
                {
                    _list_of_elements.Add(new Ufo("Ufo"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Color_Blast_1" || matrix_value == "Fixed_Color_Blast_2" || matrix_value == "Fixed_Color_Blast_3" || matrix_value == "Fixed_Color_Blast_4" || matrix_value == "Fixed_Color_Blast_5" || matrix_value == "Fixed_Color_Blast_6")
            {
                if (!InElementList("FixedColorBlast"))
                {
                    _list_of_elements.Add(new FixedColorBlast("FixedColorBlast"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Cage1_Block1" || matrix_value == "Fixed_Cage1_Block2" || matrix_value == "Fixed_Cage1_Block3" || matrix_value == "Fixed_Cage1_Block4" || matrix_value == "Fixed_Cage1_Block5" || matrix_value == "Fixed_Cage1_Block6")
            {
                if (!InElementList("CagedBlocks"))
                {
                    _list_of_elements.Add(new CagedBlocks("CagedBlocks"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Horizontal_Blast")
            {
                if (!InElementList("HorizontalRocket"))
                {
                    _list_of_elements.Add(new HorizontalRocket("HorizontalRocket"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Vertical_Blast")
            {
                if (!InElementList("VerticalRocket"))
                {
                    _list_of_elements.Add(new VerticalRocket("VerticalRocket"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Bomb_Blast")
            {
                if (!InElementList("BombBlast"))
                {
                    _list_of_elements.Add(new BombBlast("BombBlast"));
                }
                return;
            }
            else if (matrix_value == "Fixed_Crab")
            {
                if (!InElementList("Crab"))
                {
                    _list_of_elements.Add(new Crab("Crab"));
                }
                return;
            }
        }

        /// <summary>
        /// Does a linear scan comparing each element's index string to _index and returns on the
        /// first match. The list holds at most one entry per kind, so the scan stays short.
        /// </summary>
        private bool InElementList(string _index)
        {
            for (int a = 0; a < _list_of_elements.Count; a++)
            {
                if (_list_of_elements[a].index == _index)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks up from the bottom of current_col through the run of "None" cells and records the
        /// cell just above that run as a border point. With rows = 9, rows 8 and 7 "None" and row 6
        /// filled: r = 8 gives 7, r = 7 gives 6, and r = 6 breaks, so (6, col) is stored. Point.X
        /// holds the row and Point.Y the column.
        /// </summary>
        public void Add_Border(int current_row, int current_col)
        {
            int _x_root = -1, _y_root = -1;
            // A filled bottom cell is itself the border point, so no scan is needed.
            if (_matrix[rows - 1, current_col] != "None")
            {
                _x_root = rows - 1;
                _y_root = current_col;
            }
            else
            {
                // The scan stops above current_row + 1. If current_row is the last row and the
                // bottom cell is "None", the loop body never runs and (-1, -1) is stored.
                for (int r = rows - 1; r >= current_row + 1; r--)
                {
                    if (_matrix[r, current_col] == "None")
                    {
                        _x_root = r - 1;
                        _y_root = current_col;
                        continue;
                    }
                    break;
                }
            }
            // treasureBorder keeps each point once, so repeated calls for the same column add
            // nothing new.
            if (!treasureBorder.Contains(new Point(_x_root, _y_root)))
            {
                treasureBorder.Add(new Point(_x_root, _y_root));
            }
        }

        public override void SetAdRectangle()
        {
            // Centres a 300×50 ad area horizontally at y = 750. With Device_Width = 480 the left
            // edge is (480 − 300) / 2 = 90.
            screenManager.adProviderRectangle = Rectangle((Device_Width - 300) / 2, 750, 300, 50);
            base.SetAdRectangle();
        }

        /// <summary>
        /// Has an empty body; textures, skeletons and backgrounds are loaded through the helpers
        /// below.
        /// </summary>
        public override void LoadContent()
        {
        }
        /// <summary>
        /// Reads the Spine skeleton for _toy_name with a per-name scale and stores it in
        /// _skeletonData under the requested name. Names without a case keep scale 1.
        /// </summary>
        private void LoadSpine(string _toy_name)
        {
            string Parent_Name = _toy_name;
            float scale = 1f;
            if (_toy_name == "jiaose1")
            {
                scale = 0.68f;
            }
            else if (_toy_name == "mmc")
            {
                scale = 0.35f;
            }
            else if (_toy_name == "blue" || _toy_name == "yellow" || _toy_name == "red" || _toy_name == "green" || _toy_name == "orange" || _toy_name == "purple")
            {
                scale = 0.75f;
            }
            else if (_toy_name == "double_rubik_effect")
            {
                scale = 0.8f;
            }
            else if (_toy_name == "logo")
            {
                scale = 0.75f;
            }
            else if (_toy_name == "helperPersonageCat")
            {
                scale = 0.12f;
            }
            else if (_toy_name == "helperPersonageMonkey")
            {
                scale = 0.1f;
            }
            else if (_toy_name == "helperPersonagePenguin")
            {
                scale = 0.1f;
            }
            else if (_toy_name == "helperPersonageRabbit")
            {
                scale = 0.05f;
            }
            else if (_toy_name == "lihe")
            {
                scale = 0.225f;
            }
            else if (_toy_name == "lion_ani2")
            {
                // Numbered variants reuse the base asset files. "lion_ani2".Replace("2", "") gives
                // "lion_ani", and the 2 and 3 versions differ only in scale, for example 0.78
                // against 0.702.
                Parent_Name = _toy_name.Replace("2", "");
                scale = 0.78f;
            }
            else if (_toy_name == "rabbit_ani2")
            {
                Parent_Name = _toy_name.Replace("2", "");
                scale = 0.7f;
            }
            else if (_toy_name == "panda_ani2")
            {
                Parent_Name = _toy_name.Replace("2", "");
                scale = 0.77f;
            }
            else if (_toy_name == "soodal_ani2")
            {
                Parent_Name = _toy_name.Replace("2", "");
                scale = 0.9f;
            }
            else if (_toy_name == "lion_ani3")
            {
                Parent_Name = _toy_name.Replace("3", "");
                scale = 0.702f;
            }
            else if (_toy_name == "rabbit_ani3")
            {
                Parent_Name = _toy_name.Replace("3", "");
                scale = 0.63f;
            }
            else if (_toy_name == "panda_ani3")
            {
                Parent_Name = _toy_name.Replace("3", "");
                scale = 0.693f;
            }
            else if (_toy_name == "soodal_ani3")
            {
                Parent_Name = _toy_name.Replace("3", "");
                scale = 0.81f;
            }
            else if (_toy_name == "js_6402")
            {
                scale = 0.8f;
                // js_6402 loads the js_640 files at scale 0.8.
                Parent_Name = "js_640";
            }
            else if (_toy_name == "ui_tuto_hand")
            {
                scale = 1.5f;
            }
            string _path = "";

            // The atlas and JSON share the parent name, so both files of a pair must exist with
            // matching base names. The scale is applied when the JSON is read, so each key in
            // _skeletonData holds its own scaled copy of the same files.
            Atlas _atlas = new Atlas(_path + Parent_Name + ".atlas", new XnaTextureLoader(Instance.screenManager.GraphicsDevice));
            SkeletonJson json = new SkeletonJson(new Atlas[] { _atlas })
            {
                Scale = scale
            };
            SkeletonData data = json.ReadSkeletonData(_path + Parent_Name + ".json");
            // The key is _toy_name, not Parent_Name, so lion_ani2 and lion_ani3 sit as separate
            // entries.
            _skeletonData.Add(_toy_name, data);
        }
        /// <summary>
        /// Opens an asset stream and decodes it into a texture. The using block disposes the stream
        /// once the texture has been built from it.
        /// </summary>
        private Texture2D LoadImage(string path, AssetManager _assets)
        {
            using (Stream stream = _assets.Open(path))
            {
                return Texture2D.FromStream(screenManager.GraphicsDevice,stream);
            }
        }
        /// <summary>
        /// Adds the per-background level counts one at a time and loads the background once the
        /// running total reaches levelNumber. The check comes before the add, so levelNumber = 30
        /// passes 0 and 25 and matches when the total is 55. Every branch loads the same
        /// Background.jpg file. If levelNumber is above the sum of all 64 entries, no background is
        /// loaded.
        /// </summary>
        private void UpdateBackground()
        {
            int[] levels_per_background = new int[64]
        {
            25,
            30,
            14,
            22,
            23,
            24,
            24,
            24,
            18,
            18,
            13,
            20,
            12,
            24,
            11,
            23,
            25,
            30,
            14,
            22,
            23,
            24,
            24,
            24,
            18,
            18,
            13,
            20,
            12,
            24,
            11,
            23,
            25,
            30,
            14,
            22,
            23,
            24,
            24,
            24,
            18,
            18,
            13,
            20,
            12,
            24,
            11,
            23,
            25,
            30,
            14,
            22,
            23,
            24,
            24,
            24,
            18,
            18,
            13,
            20,
            12,
            24,
            11,
            23
        };
            int level_total = 0;
            for (int i = 0; i < levels_per_background.Length; i++)
            {
                if (levelNumber <= level_total)
                {
                    Load_BackGround("Background.jpg");
                    break;
                }
                level_total += levels_per_background[i];
            }
            // Turns the global level number into a level within the world, with 48 levels per
            // world. Level 50 in world 2 gives 50 − 48 = 2.
            calCulateLevel = levelNumber - (worldNumber - 1) * 48;
        }

        /// <summary>
        /// Replaces gameBackground from the activity's assets and sets the source rectangle to the
        /// full 480×853 image.
        /// </summary>
        private void Load_BackGround(string path)
        {
            using (Stream stream = Shared.Activity1._instance.Assets.Open(path))
            {
                gameBackground = Texture2D.FromStream(screenManager.GraphicsDevice,stream);
            }
            gameBackgroundSource = Rectangle(0, 0, 480, 853);
        }

        /// <summary>
        /// Spine completion callback with an empty body.
        /// </summary>
        private void state_Complete(Spine.AnimationState state, int trackIndex, int loopCount)
        {

        }

        public override void UnloadContent()
        {

        }
        /// <summary>
        /// Runs once per frame. Some effects update in every state, while the middle section runs
        /// only when the goal screen is not showing. Removal loops step the index back after
        /// RemoveAt so the item that shifts into the freed slot is not skipped.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Stores the frame time for other methods that need it outside this call.
            _gametime = gameTime;
            _butter_fly.Update();
            _ice_shine.Update();
            // While ice is being created, its animation is stepped each frame and completion is
            // reported once its Update returns true.
            if (isCreateIce)
            {
                if (_ice_create.Update())
                {
                    Instance.IceCreationComplete();
                }
            }
            TouchDetection();
            if (!isGoalScreen)
            {
                // The shown move count steps down by one per frame until it equals the real count.
                // A drop from 20 to 17 takes three frames.
                if (virtualMoves > moves)
                {
                    virtualMoves--;
                }
                // Cycles index through 0 to 23, a 24-frame loop.
                if (index < 23)
                {
                    index++;
                }
                else
                {
                    index = 0;
                }
                // delay counts 0, 1, 2, so the bomb pulse below changes only every third frame.
                if (delay < 2)
                {
                    delay++;
                }
                else
                {
                    delay = 0;
                    // Bounces scal_bomb_effect between 1 and 1.2 in steps of 0.08. Going up: 1.08,
                    // then 1.16, and since 1.24 is not below 1.2 it clamps to 1.2 and turns. Going
                    // down: 1.12, 1.04, then it clamps to 1 and turns again.
                    if (canGrow)
                    {
                        if (scal_bomb_effect + 0.08f < 1.2f)
                        {
                            scal_bomb_effect += 0.08f;
                        }
                        else
                        {
                            scal_bomb_effect = 1.2f;
                            canGrow = false;
                        }
                    }
                    else if (scal_bomb_effect - 0.08f > 1f)
                    {
                        scal_bomb_effect -= 0.08f;
                    }
                    else
                    {
                        scal_bomb_effect = 1f;
                        canGrow = true;
                    }
                }
                // After a reshuffle, each swapped tile is written back into the grid only when its
                // image sits exactly on its cell centre. The comparison is an exact float match,
                // so a tile stays in the list until its tween ends on that point.
                if (noMoreMatch)
                {
                    for (int i = 0; i < _list_of_swap_elements.Count; i++)
                    {
                        if (_list_of_swap_elements[i]._image.getPosition() == Vector2(leftGap + _list_of_swap_elements[i].col * imageWidth + imageWidth / 2, upperGap + _list_of_swap_elements[i].row * imageHeight + imageHeight / 2))
                        {
                            // Recovers the cell from the image position with truncating division.
                            // With upperGap = 200 and imageHeight = 50, Y = 325 gives 125 / 50 =
                            // 2.5, which truncates to row 2.
                            int _row = (int)((_list_of_swap_elements[i]._image.getPosition().Y - upperGap) / imageHeight);
                            int _col = (int)((_list_of_swap_elements[i]._image.getPosition().X - leftGap) / imageWidth);
                            _matrix[_row, _col] = _list_of_swap_elements[i]._image._imageName;
                            // The bomb move counter travels with the tile, so it is restored into
                            // the grid along with the name.
                            _bombMovesMatrix[_row, _col] = _list_of_swap_elements[i].bomb_count;
                            _list_of_swap_elements.RemoveAt(i);
                            i--;
                        }
                    }
                    // Once every swapped tile has landed, touch is enabled again and the board is
                    // checked for an available match.
                    if (_list_of_swap_elements.Count == 0)
                    {
                        noMoreMatch = false;
                        canDetectTouch = true;
                        is_Match_Available();
                    }
                }

                for (int m = 0; m < listOfProjectileStone.Count; m++)
                {
                    listOfProjectileStone[m].Update();
                }
                for (int j = 0; j < _listofSwapObjects.Count; j++)
                {
                    if (_listofSwapObjects[j].Update())
                    {
                        _listofSwapObjects.RemoveAt(j);
                        j--;
                    }
                    // Rearrange_finish is called only when the swap list empties during this loop
                    // and neither ice creation nor a crystal change is running. This check sits
                    // inside the loop, so a list that is already empty at the start of the frame
                    // does not trigger it.
                    if (_listofSwapObjects.Count == 0 && !isCreateIce && !isCrystalChange)
                    {
                        Rearrange_finish();
                        break;
                    }
                }
                for (int l = 0; l < _listOfRotor.Count; l++)
                {
                    // A rotor whose Update returns true is dropped, and canSetMoveindexMatrix is
                    // raised so the move index grid is rebuilt.
                    if (_listOfRotor[l].Update(screenManager.tweenManager))
                    {
                        _listOfRotor.RemoveAt(l);
                        l--;
                        canSetMoveindexMatrix = true;
                    }
                }
                for (int l = 0; l < _listOfStack.Count; l++)
                {
                    _listOfStack[l].Update();
                    if (_listOfStack[l].can_remove)
                    {
                        _listOfStack.RemoveAt(l);
                        l--;
                        canSetMoveindexMatrix = true;
                    }
                }
                for (int l = 0; l < listOfMovingScore.Count; l++)
                {
                    listOfMovingScore[l].Update();
                }
                // Several lists pass their own index to Update. The Count checks right after some
                // of these calls show that an update can empty its list.
                for(int l = 0; l < _list_of_tick.Count; l++)
                { 
                    _list_of_tick[l].Update(l);
                }
                for (int n = 0; n < _listOfSpineAnimations.Count; n++)
                {
                    _listOfSpineAnimations[n].UpdateForList(gameTime);
                }
                for (int l = 0; l < _list_Of_Merge_Power.Count; l++)
                {
                    _list_Of_Merge_Power[l].Update(l);
                }
                for (int l = 0; l < _list_of_fixed_items.Count; l++)
                {
                    _list_of_fixed_items[l].Update(l);
                }
                for (int l = 0; l < teddy_animations.Count; l++)
                {
                    teddy_animations[l].Update(l);
                }
                for (int l = 0; l < _list_of_new_created_blocks.Count; l++)
                {
                    _list_of_new_created_blocks[l].Update(l);
                    // When the last newly created block finishes, the per-column counts in
                    // NewBlock._gap are reset to zero before the grid is rearranged, so the next
                    // refill starts from zero.
                    if(_list_of_new_created_blocks.Count == 0)
                    {
                        for (int a = 0; a < NewBlock._gap.Length;a++)
                        {
                            NewBlock._gap[a] = 0;
                        }
                        ReArrangeMatrix(gameTime);
                        isUpdateTween = false;
                    }
                }
                for (int i = 0; i < items_to_shoot.Count; i++)
                {
                    // A finished shot has its tweens on _position stopped and its cell marked true
                    // in _Bubble_matrix before it is removed.
                    if (items_to_shoot[i].complete.is_finished)
                    {
                        screenManager.tweenManager.killTarget(items_to_shoot[i]._position);
                        _Bubble_matrix[items_to_shoot[i].row, items_to_shoot[i].col] = true;
                        items_to_shoot.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < _listOfSpecialCreate.Count; i++)
                {
                    _listOfSpecialCreate[i].Update(i);
                }
                for (int i = 0; i < _list_of_color_blast.Count; i++)
                {
                    _list_of_color_blast[i].Update(i);
                    // Emptying the colour-blast list also requests a rebuild of the move index
                    // grid.
                    if (_list_of_color_blast.Count == 0)
                    {
                        canSetMoveindexMatrix = true;
                    }
                }
                for (int i = 0; i < _listOfCollect.Count; i++)
                {
                    _listOfCollect[i].Update(i);
                }
                for (int i = 0; i < _list_of_target.Count; i++)
                {
                    _list_of_target[i].Update();
                }
                for (int i = 0; i < _xml_animations.Count; i++)
                {
                    _xml_animations[i].Update(i);
                }
                for (int i = 0; i < _xml_animations_to_complete.Count; i++)
                {
                    _xml_animations_to_complete[i].UpdateForComplete(i);
                }
                for (int i = 0; i < _supernova_particle_effects.Count; i++)
                {
                    _supernova_particle_effects[i].Update(gameTime, i);
                }
                // Matched blocks are stepped only while is_all_blast is set. When the last one
                // clears, the flag drops and a move index rebuild is requested.
                if (is_all_blast)
                {
                    for (int i = 0; i < _listOfMatchedBlock.Count; i++)
                    {
                        _listOfMatchedBlock[i].Update(i);
                        if (_listOfMatchedBlock.Count == 0)
                        {
                            is_all_blast = false;
                            canSetMoveindexMatrix = true;
                        }
                    }
                }
                MovementOfGems(gameTime);
                // rotation grows by 0.01 each frame with no wrap.
                rotation += 0.01f;
            }
            else
            {
                // Goal-screen intro. When _tweenObject rests at X = 130, it waits until
                // delayForGoal reaches 80 frames, then starts two parallel one-second tweens.
                // Tween type 0 goes to 800 with elastic easing, and tween type 1 goes to 0.1
                // linearly.
                if (!canMove)
                {
                    if (_tweenObject.Location.X == 130f)
                    {
                        if (delayForGoal < 80)
                        {
                            delayForGoal++;
                        }
                        else{
                            canMove = true;
                            TweenEngine.Timeline.createParallel().beginParallel().push(Tween.to(_tweenObject, 0, 1f).ease(TweenEquations.easeInOutElastic).target(800f)).push(Tween.to(_tweenObject, 1, 1f).ease(TweenEquations.easeNone).target(0.1f)).end().start(screenManager.tweenManager);
                        }
                    }
                }
                else
                {
                    // Reaching exactly X = 800 ends the intro. The branch then either opens the
                    // help overlay or returns to play with touch enabled. Both paths stop the
                    // tweens on _tweenObject.
                    if (_tweenObject.Location.X == 800f)
                    {
                        if (isDrawHelp)
                        {
                            screenManager.tweenManager.killTarget(_tweenObject);
                            _DrawHelp = true;
                            isGoalScreen = false;
                            UpdateHelpVariables();
                        }
                        else
                        {
                            isGoalScreen = false;
                            canMove = false;
                            canDetectTouch = true;
                            screenManager.tweenManager.killTarget(_tweenObject);
                        }
                    }
                }
            }
            // Jumping objects update in every state. When the list empties, the rearrangement is
            // marked done, and during a final try canGoFurther is also cleared.
            for (int i = 0; i < _listOfJumping.Count; i++)
            {
                _listOfJumping[i].Update();
                if (_listOfJumping.Count == 0)
                {
                    if (Toy_Blast.GamePlay.canFinalTry)
                    {
                        isRearrangementDone = true;
                        canGoFurther = false;
                    }
                    else
                    {
                        isRearrangementDone = true;
                    }
                }
            }
            // The crystal change ends when _tweenObject reaches X = 1. Each non-empty pending name
            // in _crystal_animation replaces its grid cell, and every pending slot is then cleared
            // to "".
            if (isCrystalChange && _tweenObject.Location.X == 1f)
            {
                screenManager.tweenManager.killTarget(_crystal_star);
                screenManager.tweenManager.killTarget(_tweenObject);
                isCrystalChange = false;
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (_crystal_animation[i, j] != "")
                        {
                            _matrix[i, j] = _crystal_animation[i, j];
                        }
                        _crystal_animation[i, j] = "";
                    }
                }
                // Rearrange_finish runs here only when no ice creation, matrix update or swap is
                // still pending. Otherwise the later finisher of those calls it.
                if (!isCreateIce && _listOfMatrixUpdation.Count == 0 && _listofSwapObjects.Count == 0)
                {
                    Rearrange_finish();
                }
            }
            ReArrangeMentDone();
            // These two checks run every frame, after all the list updates above.
            GameStatus();
            for (int i = 0; i < line_Bullets.Count; i++)
            {
                line_Bullets[i].Shooting(gameTime);
            }
            for (int i = 0; i < mono_particle_effects.Count; i++)
            {
                // Particle effects get the frame time in seconds and are removed once their Update
                // returns true.
                if (mono_particle_effects[i].Update((float)gameTime.ElapsedGameTime.TotalSeconds))
                {
                    mono_particle_effects.RemoveAt(i);
                    i--;
                }
            }
            if (showMovesBonusText || show_you_win_text)
            {
                _bonus_time.Update(gameTime);
            }
            if (isDrawHelp)
            {
                // Gets the millisecond part of the elapsed time, which equals the whole frame time
                // for frames shorter than a second.
                _hand_spine.Update(gameTime.ElapsedGameTime.Milliseconds);
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Sets the board layout for a 480-wide design. The board uses 50×50 cells, centred
        /// horizontally and placed 20 units above vertical centre. With cols = 8, leftGap = (480 −
        /// 400) / 2 = 40.
        /// </summary>
        public override void UpdateConfiguration()
        {
            bar_total_width = _assets[24].Width;
            bar_start_x = 137f;
            imageWidth = 50;
            imageHeight = 50;
            leftGap = (480 - cols * imageWidth) / 2;
            upperGap = (Device_Height - imageHeight * rows) / 2 - 20;
            scale_for_orientation = 1.02f;
            JumpingMatrixObjects.shoot_position = Vector2(425, 65);
            _star_xy[0] = new Point(279, 95);
            _star_xy[1] = new Point(350, 96);
            _star_xy[2] = new Point(447, 100);
            moves_bonus_position = Vector2(Device_Width / 2, Device_Height / 2);
            // Spreads up to four goal targets along y = 42.5. The bracketed part is integer
            // division. With two targets, 170 + (300 − 170) / 2 = 235 and a gap of 65, giving x =
            // 235 and 300.
            float target_x = 170f + (300 - 85 * _list_of_target.Count) / 2;
            float target_gap = 65;
            // Four targets would start at 170 + (−40 / 2) = 150, so they are shifted to 180 with a
            // tighter gap of 60: 180, 240, 300, 360.
            if (_list_of_target.Count == 4)
            {
                target_x = target_x + 30f;
                target_gap = 60;
            }
            else if (_list_of_target.Count == 3)
            {
                // Three targets give 170 + 45 / 2 = 192 after integer division, then 204.5 after
                // the shift.
                target_x = target_x + 12.5f;
            }
            else if (_list_of_target.Count == 1)
            {
                // A single target gives 170 + 215 / 2 = 277, then 262 after the shift.
                target_x = target_x - 15;
            }
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                // Only indices 0 to 3 have a case, so any fifth target keeps its earlier position.
                switch (i)
                {
                    case 0:
                        _list_of_target[i].position = Vector2(target_x + 0f * target_gap, 42.5f);
                        break;
                    case 1:
                        _list_of_target[i].position = Vector2(target_x + 1f * target_gap, 42.5f);
                        break;
                    case 2:
                        _list_of_target[i].position = Vector2(target_x + 2f * target_gap, 42.5f);
                        break;
                    case 3:
                        _list_of_target[i].position = Vector2(target_x + 3f * target_gap, 42.5f);
                        break;
                }
            }
            isTopAddAvailable = false;
            isBottomAddAvailable = true;
            isServerAddAvailable = false;
            _power_description[0] = "Tap any item to remove it!";
            _power_description[1] = "Tap any item to remove all#items in that row!";
            _power_description[2] = "Tap any item to remove all#items in that column!";
            _power_description[3] = "Tap any cube to remove all#the same colored cubes!";
            _power_description[4] = "Tap any cube to change#it's color!";
            // A running ice creation keeps its current animation instead of having it replaced
            // midway.
            if (!isCreateIce)
            {
                _ice_create = new Xml_Animation(0, 0, "ice_create", true, false);
            }
            if (screenManager.isWindowsPhone)
            {
                bottom_powers_down_shift = -20f;
            }
            else
            {
                bottom_powers_down_shift = 50f;
            }
            SetPets();
            // These values match the X coordinates of the three stars set in _star_xy above.
            _intersect_xy[0] = 279;
            _intersect_xy[1] = 350;
            _intersect_xy[2] = 447;
            // The board rectangle spans exactly the grid, using the gaps and cell sizes just
            // computed.
            _boardRectangle = Rectangle(leftGap, upperGap, imageWidth * cols, imageHeight * rows);
            // Bowling, fixed items and stacks are reconfigured after the board metrics above are
            // set.
            for (int i = 0; i < _listOfBowling.Count; i++)
            {
                _listOfBowling[i].UpdateConfiguration();
            }
            for (int i = 0; i < _list_of_fixed_items.Count; i++)
            {
                _list_of_fixed_items[i].UpdateConfiguration();
            }
            for (int i = 0; i < _listOfStack.Count; i++)
            {
                _listOfStack[i].UpdateConfiguration();
            }
            base.UpdateConfiguration();
        }

        /// <summary>
        /// Has an empty body; UpdateConfiguration calls it on every layout pass.
        /// </summary>
        public void SetPets()
        {

        }

    }
}
