/*
 * Renders one frame of the gameplay screen by painting the board and its effects in a fixed
 * back-to-front sequence, where later calls cover earlier ones. The main Draw walks the cell-name
 * grid _matrix several times. Each pass picks cells by their string ("None", fixed names, cage
 * names, names starting with 'M', ice names) and places a sprite at the cell centre worked out
 * from leftGap, upperGap, imageWidth and imageHeight. Between passes it draws the many animation
 * and effect lists held on the class. When a power is selected and help is hidden,
 * Draw_Power_Selected shades the screen and repeats part of the board above the shade, then
 * Draw_Power_Details adds the power's icon, title and text.
 */
using System;
using System.Xml.Linq;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGame.Extended.BitmapFonts;
using Shared;
using Toy_Blast;

namespace Toy_Blast
{
    internal sealed partial class GamePlay : GameScreen
    {
        // Draw the complete game
        public override void Draw(GameTime gameTime)
        {
            // Draw background image
            spriteBatch.Draw(gameBackground, this.Vector2(0.0f, 0.0f), gameBackgroundSource, Color.White);   
            /***************************************************/


            

            #region draw_boxes

            String image_name;
            // Scratch values shared by the passes below; every branch that reads them first sets
            // them from _image_mapping_data, so no pass relies on what an earlier pass left
            // behind.
            int texture_index;

            #region draw_additional_box_box_image

            // Dark underlay: every cell whose name is not "None" gets an 80% black tile, so holes
            // in the board keep showing the background. For leftGap 20, upperGap 100 and 60-pixel
            // cells, cell (2,3) fills the rectangle at x 20+3*60=200, y 100+2*60=220, size 60 by
            // 60.
            for (int k = rows-1; k >= 0; k--)
            { 
                for (int l = 0; l < cols; l++)
                {
                    if (_matrix[k, l] != "None")
                    {
                        spriteBatch.Draw(screenManager.blank, this.Rectangle(GamePlay.leftGap + l * imageWidth, upperGap + k * imageHeight, imageWidth, imageHeight), Color.Black * 0.8f);
                    }
                }   
            }

            #endregion

            #region draw_bowling
            // draw Bowling thing
            for (int i = 0; i < _listOfBowling.Count; i++)
                _listOfBowling[i].Draw(spriteBatch);

            image_name = "";
            texture_index = 0;
            #endregion

            #region draw_horizontal_vertical_animation
            // Only animations flagged is_move_with_matrix are drawn here, under the gems and
            // offset by the board's current tween location so they slide with the grid; the rest
            // are drawn much later, above the header, by a second loop over the same list.
            for (int i = 0; i < _xml_animations.Count; i++)
            {
                if (_xml_animations[i].is_move_with_matrix)
                {
                    _xml_animations[i].Draw(spriteBatch, _tweenObjectMovement.Location);
                }
            }

            #endregion

            #region draw_swap

            // Swap objects are drawn before the gem pass, so cell sprites drawn later in this
            // frame lie over them where they overlap.
            for (int i = 0; i < _listofSwapObjects.Count; i++)
            {
                _listofSwapObjects[i].Draw(spriteBatch);
            }
            #endregion

            #region draw_the_gems_with_normal_or_fixed_gems

            // Main board pass. Rows run from the bottom (rows-1) up to row 0, so each row is drawn
            // after the one below it and, where neighbouring sprites overlap, the upper row's
            // sprite lies on top.
            for (int i = rows-1; i >= 0; i--)
            {
               

                for (int j = 0; j < cols; j++)
                {
                    // Each cell takes at most one of the three branches below, tested in order:
                    // plain fixed blockers, caged items, then gem names starting with 'M'. Any
                    // other name, such as "Fixed_Ice", draws nothing here and is handled by a
                    // later pass. The first-character test needs a non-empty cell name, since
                    // indexing an empty string throws.
                    if (_matrix[i, j] != "None")
                    {
                        #region fixed_blocks
                        if (CheckForFixed(i,j))
                        {
                            // The cell name is the key into _image_mapping_data, which gives a
                            // sprite name (itself a key into _sprites) and the index of the
                            // texture sheet in _assets.
                            image_name = _image_mapping_data[GamePlay._matrix[i, j]].image_name;
                            texture_index = _image_mapping_data[GamePlay._matrix[i, j]].texture_index;

                            // Drawn at the cell centre with the sprite's own origin and angle, so
                            // any rotation pivots about the cell middle; the mapping's scale is
                            // multiplied by scale_for_orientation. For leftGap 20 and 60-pixel
                            // cells, column 3 is centred at x 20+180+30=230.
                            spriteBatch.Draw(_assets[texture_index],
                                this.Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                                _sprites[image_name]._source,
                                Color.White,
                                _sprites[image_name].angle,
                                _sprites[image_name].center,
                                _image_mapping_data[GamePlay._matrix[i, j]].scale * this.scale_for_orientation,
                                SpriteEffects.None,
                                0f);
                        }
                        #endregion


                        #region fixed_cage_blocks
                            else if (CheckForCage(i, j))
                            {
                                // Caged cells draw the item through GemsTypeDraw first, then lay
                                // the ice-shine animation over it at 0.55 scale, nudged 2.5 pixels
                                // below the cell centre.
                                GemsTypeDraw(i, j);
                                image_name = "Cage";
                                texture_index = 13;
                                _ice_shine.Draw(spriteBatch, 0f, Vector2(GamePlay.leftGap + j * imageWidth + imageWidth / 2, GamePlay.upperGap + i * imageHeight + imageHeight / 2 + 2.5f), 0.55f);
                        }
                        #endregion

                            #region Gems
                            else if (Convert.ToString(_matrix[i,j][0]) == "M")
                            {
                            // DrawGems handles the ordinary gem cells, whose names start with 'M'.
                            DrawGems(i, j);
                            }
                        #endregion


                    }
                }
            }
            #endregion

            #region draw_the_statue_around_board

            // draw the statue in top-bottom and left-side
            for (int i = 0; i < _listOfStatue.Count; i++)
                _listOfStatue[i].Draw(spriteBatch);

            #region block_creation_with_border_effect

            // Newly created blocks and their border effect are drawn after the statues, with the
            // current orientation scale passed in.
            for (int i = 0; i < _list_of_new_created_blocks.Count; i++)
                _list_of_new_created_blocks[i].Draw(spriteBatch, scale_for_orientation);
               
            #endregion


            #region draw_ice_base

            // Ice pass, run after the gem pass so the ice covers whatever the cell holds. Only
            // "Fixed_Ice" and "Fixed_Cage_Ice" cells draw anything here.
            for(int i=rows-1;i>=0;i--)
            {
                for(int j=0;j<cols;j++)
                {
                    if (_matrix[i, j] == "Fixed_Ice")
                    {
                        image_name = _image_mapping_data[_matrix[i, j]].image_name;
                        texture_index = _image_mapping_data[GamePlay._matrix[i, j]].texture_index;

                        // Plain ice is turned a further 90 degrees and stretched by 10% along the
                        // sprite's own vertical axis. SpriteBatch scales before it rotates, so
                        // after the quarter turn the extra 10% runs horizontally on screen. With a
                        // mapping scale of 0.5 and scale_for_orientation 1, the scale vector is
                        // (0.5, 0.55).
                        spriteBatch.Draw(_assets[texture_index],
                            this.Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                            _sprites[image_name]._source,
                            Color.White,
                            _sprites[image_name].angle + MathHelper.ToRadians(90f),
                            _sprites[image_name].center,
                            this.Vector2(this._image_mapping_data[_matrix[i, j]].scale * scale_for_orientation,
                            this._image_mapping_data[GamePlay._matrix[i, j]].scale * 1.1f * scale_for_orientation),
                            SpriteEffects.None,
                            0f);
                    }
                    else if(_matrix[i,j]==("Fixed_Cage_Ice"))
                    {
                        // Caged ice reuses the Fixed_Ice mapping but without the extra turn or
                        // stretch, then adds the same ice-shine overlay used for caged cells.
                        image_name = _image_mapping_data["Fixed_Ice"].image_name;
                        texture_index = _image_mapping_data["Fixed_Ice"].texture_index;

                        spriteBatch.Draw(_assets[texture_index],
                            this.Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                            _sprites[image_name]._source,
                            Color.White,
                            _sprites[image_name].angle ,
                            _sprites[image_name].center,
                            _image_mapping_data["Fixed_Ice"].scale * scale_for_orientation,
                            SpriteEffects.None,
                            0f);

                        image_name = "Cage";
                        texture_index = 13;
                        _ice_shine.Draw(spriteBatch, 0f, Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight+ imageHeight / 2+2.5f), 0.55f);

                    }
                }
            }
            #endregion

            #region draw_completion

            // Completion animations go over the ice and the newly created blocks.
            for (int i = 0; i < _xml_animations_to_complete.Count; i++)
            {
                _xml_animations_to_complete[i].Draw(spriteBatch);

            }
            #endregion

            #region draw_ice_create_animtion

            if (this.isCreateIce)
            {
                // While isCreateIce is set, only the most recently added entry of _listOfIce is
                // animated, so the list must hold at least one element then. Its X is used as the
                // row and its Y as the column.
                int indx=this._listOfIce.Count - 1;

                // The centre is shifted 1 pixel left, and the animation is turned 90 degrees and
                // scaled 0.5 by 0.55.
                _ice_create.Draw(this.spriteBatch, MathHelper.ToRadians(90f), this.Vector2(leftGap + this._listOfIce[indx].Y * imageWidth + imageWidth / 2-1, upperGap + this._listOfIce[indx].X * imageHeight +imageHeight/2),this.Vector2(0.5f, 0.55f));
            }

            #endregion



            #endregion

            #endregion

            #region draw_no_match

            // While noMoreMatch is set, each swap element is drawn at its live image position
            // rather than its cell centre, with its image name, row, column and bomb count passed
            // along.
            if (noMoreMatch)
            {
                for (int i = 0; i < _list_of_swap_elements.Count; i++)
                {
                    GemsTypeDrawForNoMoreMatch(_list_of_swap_elements[i]._image._imageName,
                        _list_of_swap_elements[i].row, _list_of_swap_elements[i].col, _list_of_swap_elements[i]._image.getPosition(), _list_of_swap_elements[i].bomb_count);
                }
            }

            #endregion



            #region draw_special_gems_with_animation

                // DrawImage draws the animated special gems above all the grid passes so far.
                DrawImage();                       

            #endregion


            #region draw_boards

            // The board sides go over the special gems; rotors, teddy animations and bubbles are
            // then drawn over the sides.
            DrawSides();
               

            #endregion



            #region draw_on_swap

            for (int i = 0; i < _listOfRotor.Count; i++)
            {
                _listOfRotor[i].Draw(spriteBatch);
            }

            #endregion

            #region draw_teddy_animations

            for(int i=0;i<teddy_animations.Count;i++)
            {
                teddy_animations[i].Draw(spriteBatch);
            }

            #endregion

            #region draw_bubble_in_game
            // Bubble overlay: each cell flagged true in _Bubble_matrix gets the Bubble sprite
            // centred on it, bottom row first, covering the cell's contents.
            for (int i = rows-1; i >=0; i--)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_Bubble_matrix[i,j])
                    {
                        image_name = _image_mapping_data["Bubble"].image_name;
                        texture_index = _image_mapping_data["Bubble"].texture_index;
                        spriteBatch.Draw(_assets[texture_index],
                            Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                             _sprites[image_name]._source,
                                Color.White,
                                _sprites[image_name].angle, //Angle
                                _sprites[image_name].center,
                                _image_mapping_data["Bubble"].scale * scale_for_orientation,
                                SpriteEffects.None,0.0f);
                    }
                }
            }

            for (int i = 0; i < items_to_shoot.Count; i++)
            {
                // Bubbles in flight use the Bubble_For_Shoot texture but borrow the "Bubble" entry
                // of _sprites for source rectangle, angle and origin. They sit at each item's
                // tweened location at a fixed 0.5 times scale_for_orientation rather than the
                // mapping's scale.
                spriteBatch.Draw(Instance._assets[(int)asset.Bubble_For_Shoot], items_to_shoot[i]._position.Location, _sprites["Bubble"]._source,
                                Color.White,
                                _sprites["Bubble"].angle, //Angle
                                _sprites["Bubble"].center,
                                0.5f * Instance.scale_for_orientation,
                                SpriteEffects.None, 0.0f);
            }

            #endregion


            #region draw_stacker


            for (int i = 0; i < _listOfStack.Count; i++)
            {
                _listOfStack[i].Draw(spriteBatch);

            }
            #endregion

            #region draw_fixed


            // Fixed items use two passes. The base layer walks the list from last to first, so
            // items earlier in the list end up over later ones. Every upper layer is drawn only
            // after every base layer, so no item's base can cover another item's upper part.
            for (int i = this._list_of_fixed_items.Count - 1; i >= 0; i--)
            {
                this._list_of_fixed_items[i].Draw(this.spriteBatch);
            }

            for (int i = 0; i < this._list_of_fixed_items.Count; i++)
            {
                this._list_of_fixed_items[i].DrawUpperLayer(this.spriteBatch);
            }
            #endregion


            #region draw_color_blast
            for(int i=0;i<_list_of_color_blast.Count;i++)
            {
                _list_of_color_blast[i].Draw(spriteBatch);
            }
            #endregion 





            #region draw_line_bullet
            for (int i = 0; i < line_Bullets.Count; i++)
            {
                line_Bullets[i].Draw(spriteBatch);
            }
            #endregion 

            #region draw_header_for_gameplay

            // The header is drawn above the board and its effects; later draws such as jumping
            // items, free animations and target counts go over it.
            DrawHeader(gameTime);
            #endregion

            #region Jumping_item
            for(int i=0;i<this._listOfJumping.Count;i++)
            {
                this._listOfJumping[i].Draw(this.spriteBatch);
            }
            #endregion


            // Draw any animation 
            #region Draw_Other_Animation_To_Top

            for (int i = 0; i < _xml_animations.Count; i++)
            {
                // Second half of the split made before the swap pass: animations not tied to the
                // matrix are drawn here at their own positions, above the header.
                if (!_xml_animations[i].is_move_with_matrix)
                    _xml_animations[i].Draw(spriteBatch);
            }

            #endregion

            

            #region draw_Target

            for (int i=0;i<_list_of_target.Count;i++)
            {
                // A target's count is printed only while it is above zero.
                if(_list_of_target[i].Level_display_count>0)
                { 
                    str_temp = _list_of_target[i].Level_display_count.ToString();
                    // The x offset (30 - 15 * length) / 2 uses integer division to centre the
                    // digits in a 30-pixel slot at about 15 pixels per digit: one digit gives 7,
                    // two give 0, three give -7.
                    spriteBatch.DrawString(
                        target_font,
                        str_temp,
                        _list_of_target[i].position + Vector2((30 - 15 * str_temp.Length) / 2, 8f),
                        Color.White,
                        0.0f,
                        Vector2(0f, 0f),
                        1.00f,
                        SpriteEffects.None, 0f);
                }
            }
            #endregion

            #region draw_special_creation

            for(int i=0;i<_listOfSpecialCreate.Count;i++)
            {
                _listOfSpecialCreate[i].Draw(spriteBatch);
            }
            #endregion

            #region draw_spinning_animation

            for(int i=0;i<this._listOfSpineAnimations.Count;i++)
            {
                this._listOfSpineAnimations[i].Draw(this.spriteBatch,this.screenManager);
            }
            #endregion




            #region new_way_to_blast

            for (int i = 0; i < listOfProjectileStone.Count; i++)
            {
                listOfProjectileStone[i].Draw(spriteBatch);
            }

            #endregion

            #region moving_score
            for (int i = 0; i < listOfMovingScore.Count; i++)
            {
                listOfMovingScore[i].Draw(spriteBatch);
            }
            #endregion

            #region draw_tick_animation

            for (int i = 0; i < _list_of_tick.Count; i++)
            {
                _list_of_tick[i].Draw(spriteBatch);
            }
            #endregion

            #region draw_alert

            // The goal alert comes before the power overlay and help, so either of those covers it
            // when both are active.
            if (isGoalScreen)
            {
                this.DrawGoalAlertScreen();
            }

            #endregion


            #region draw_powers
            // A selected power (power_selected other than -1) draws its shaded overlay only while
            // help is hidden; when _DrawHelp is set, DrawHelp is drawn in the next block instead.
            if (power_selected != -1 && !_DrawHelp)
            {
                this.Draw_Power_Selected();


            }

            #endregion



            
            #region draw_help

            if (_DrawHelp)
            {
                DrawHelp();
            }
            #endregion

            


            #region Blast_effect

                // Particle effects, collect items and merge-power effects are drawn after the
                // power overlay and help, so they stay visible over them.
                for(int i=0;i<_supernova_particle_effects.Count;i++)
                {
                   _supernova_particle_effects[i].Draw(spriteBatch);
                }
                #endregion

            #region draw_mono_particle

            for (int i = 0; i < mono_particle_effects.Count; i++)
            {
                mono_particle_effects[i].Draw(spriteBatch);
            }
            #endregion

            #region draw_collect
            for (int i = 0; i < _listOfCollect.Count; i++)
            {
                _listOfCollect[i].Draw(spriteBatch);
            }
            #endregion


            // light_rotate is advanced once per Draw call rather than by elapsed time, so its rate
            // follows the frame rate.
            light_rotate++;

            #region draw_Lighting_effect

            for (int i = 0; i < _list_Of_Merge_Power.Count; i++)
            {
                _list_Of_Merge_Power[i].Draw(spriteBatch);

            }
            #endregion


            // Dialogue and achievement text come near the end so they overlay the board and
            // effects. The achievement image's origin is half its width and height, so
            // getPosition() is its centre and scaling pivots there.
            DrawTextDialogue();
            spriteBatch.Draw(_achievement_text._image,
                           _achievement_text.getPosition(),
                           null,
                           _achievement_text.getColor(),0.0f,
                           this.Vector2(_achievement_text._image.Width/2,_achievement_text._image.Height/2),
                           _achievement_text.getScale(),
                           SpriteEffects.None, 0f);

            #region skip_just_like_tuto_text

            if(can_skip_level)
            {
                // While a level can be skipped, a 100-pixel band starting at y 600 is shaded 70%
                // black behind the prompt.
                spriteBatch.Draw(screenManager.blank, this.Rectangle(0, 600, Device_Width, 100), Color.Black * 0.7f);
                // The prompt is centred at 0.75 scale: x is (Device_Width - 0.75 * text width) /
                // 2, and y uses the height of "T" as the line height. For Device_Width 480 and a
                // text width of 320, x = (480 - 240) / 2 = 120.
                spriteBatch.DrawString(
                            gameFont,
                            "Touch to Skip",
                             Vector2((Device_Width - (0.75f * gameFont.MeasureString("Touch to Skip").X)) / 2, 600 + (100-0.75f*gameFont.MeasureString("T").Y)/2),
                              Color.White, 0f,
                             Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
            }

            #endregion



            // base.Draw runs last, so whatever the base screen draws lies over everything above.
            base.Draw(gameTime);
        }

        /// <summary>
        /// Shades the whole screen 90% black, then redraws part of the board above the shade so
        /// those pieces stay bright. The cell underlay, statues, animations, header and particles
        /// are not repeated, so they stay under the shade. Ends with the power's details.
        /// </summary>
        void Draw_Power_Selected()
        {

            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.9f);

            String image_name;
            int texture_index;
            for (int i = 0; i < _listOfBowling.Count; i++)
                _listOfBowling[i].Draw(spriteBatch);

            image_name = "";
            texture_index = 0;

            #region draw_the_gems_with_normal_or_fixed_gems

            // Same three-way cell classification as the main pass, drawn again above the shade.
            for (int i = rows - 1; i >= 0; i--)
            {


                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] != "None")
                    {
                        #region fixed_blocks
                        if (CheckForFixed( i,  j))
                        {
                            image_name = _image_mapping_data[GamePlay._matrix[i, j]].image_name;
                            texture_index = _image_mapping_data[GamePlay._matrix[i, j]].texture_index;

                            spriteBatch.Draw(_assets[texture_index],
                                this.Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                                _sprites[image_name]._source,
                                Color.White,
                                _sprites[image_name].angle,
                                _sprites[image_name].center,
                                _image_mapping_data[GamePlay._matrix[i, j]].scale * this.scale_for_orientation,
                                SpriteEffects.None,
                                0f);
                        }
                        #endregion


                        #region fixed_cage_blocks
                        else if (CheckForCage(i, j))
                        {
                            GemsTypeDraw(i, j);
                            image_name = "Cage";
                            texture_index = 13;
                            _ice_shine.Draw(spriteBatch, 0f, Vector2(GamePlay.leftGap + j * imageWidth + imageWidth / 2, GamePlay.upperGap + i * imageHeight + imageHeight / 2 + 2.5f), 0.55f);
                        }
                        #endregion

                        #region Gems
                        else if (Convert.ToString(_matrix[i, j][0]) == "M")
                        {
                            DrawGems(i, j);
                        }
                        #endregion


                    }
                }
            }
            #endregion




            #region draw_ice_base

            // Same ice pass as in Draw, including the 90-degree turn and 10% stretch for plain
            // ice.
            for (int i = rows - 1; i >= 0; i--)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_matrix[i, j] == "Fixed_Ice")
                    {
                        image_name = _image_mapping_data[_matrix[i, j]].image_name;
                        texture_index = _image_mapping_data[GamePlay._matrix[i, j]].texture_index;

                        spriteBatch.Draw(_assets[texture_index],
                            this.Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                            _sprites[image_name]._source,
                            Color.White,
                            _sprites[image_name].angle + MathHelper.ToRadians(90f),
                            _sprites[image_name].center,
                            this.Vector2(this._image_mapping_data[_matrix[i, j]].scale * scale_for_orientation,
                            this._image_mapping_data[GamePlay._matrix[i, j]].scale * 1.1f * scale_for_orientation),
                            SpriteEffects.None,
                            0f);
                    }
                    else if (_matrix[i, j] == ("Fixed_Cage_Ice"))
                    {
                        image_name = _image_mapping_data["Fixed_Ice"].image_name;
                        texture_index = _image_mapping_data["Fixed_Ice"].texture_index;

                        spriteBatch.Draw(_assets[texture_index],
                            this.Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                            _sprites[image_name]._source,
                            Color.White,
                            _sprites[image_name].angle,
                            _sprites[image_name].center,
                            _image_mapping_data["Fixed_Ice"].scale * scale_for_orientation,
                            SpriteEffects.None,
                            0f);

                        image_name = "Cage";
                        texture_index = 13;
                        _ice_shine.Draw(spriteBatch, 0f, Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2 + 2.5f), 0.55f);

                    }
                }
            }
            #endregion



            #region draw_sides

            DrawSides();

            #endregion


            #region draw_on_swap

            for (int i = 0; i < _listOfRotor.Count; i++)
            {
                _listOfRotor[i].Draw(spriteBatch);
            }

            #endregion

            #region draw_bubble_in_game
            // Unlike the main pass, bubbles here are visited from row 0 downward, so lower rows
            // are drawn over upper ones where sprites overlap.
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (_Bubble_matrix[i,j])
                    {
                        image_name = _image_mapping_data["Bubble"].image_name;
                        texture_index = _image_mapping_data["Bubble"].texture_index;
                        spriteBatch.Draw(_assets[texture_index],
                            Vector2(leftGap + j * imageWidth + imageWidth / 2, upperGap + i * imageHeight + imageHeight / 2),
                             _sprites[image_name]._source,
                                Color.White,
                                _sprites[image_name].angle, //Angle
                                _sprites[image_name].center,
                                _image_mapping_data["Bubble"].scale * scale_for_orientation,
                                SpriteEffects.None, 0.0f);
                    }
                }
            }

           

            #endregion

            #region draw_stacker


            for (int i = 0; i < _listOfStack.Count; i++)
            {
                _listOfStack[i].Draw(spriteBatch);

            }
            #endregion

            #region draw_fixed

          


            // Both fixed-item passes run first to last here, so later list items cover earlier
            // ones, the reverse of the base-layer order in Draw.
            for (int i = 0; i < _list_of_fixed_items.Count; i++)
            {
                _list_of_fixed_items[i].Draw(spriteBatch);
            }

            for (int i = 0; i < _list_of_fixed_items.Count; i++)
            {
                _list_of_fixed_items[i].DrawUpperLayer(spriteBatch);
            }
            #endregion

           // Details come last so the icon and text sit above the redrawn board.
           Draw_Power_Details();
           

        }

        /// <summary>
        /// Draws the chosen power's explanation: during a cube colour change, a marker on the
        /// cube's cell and a row of colour choices; otherwise a glowing icon in the power bar. In
        /// both cases it then draws a large icon, a shadowed title and shadowed description lines.
        /// power_selected indexes _power_titles, _power_description and the consecutive power
        /// textures starting at asset.select_Power.
        /// </summary>
        void Draw_Power_Details()
        {
          
            #region draw_power_with_description

            String[] description_lines;

            if (is_cube_color_change)
            {
                // This overwrites the power's description entry, so the new text stays in
                // _power_description afterwards; '#' marks the line breaks split out below.
                _power_description[power_selected] = "Choose a color downward to#change cube's color";

                // eyeScale is set to 1.5 in both axes before DrawEye is called for the cube's cell
                // at (color_cube_row, color_cube_col).
                eyeScale = Vector2(1.5f, 1.5f);
                DrawEye(color_cube_row, color_cube_col);

                int count = block_indexes.Count;
                String block_image = "";
                // Choice boxes are 61 pixels wide with 6-pixel gaps, so a row of count boxes is
                // count*67-6 wide and gap centres it: for 4 boxes on a 480-pixel screen, (480 -
                // 262) / 2 = 109.
                int gap = (Device_Width - (count * (61 + 6) - 6)) / 2;

                for(int i=0;i<count;i++)
                {
                    // "Move_Block" joined with the block index forms the mapping key whose image
                    // name picks the sprite.
                    block_image = _image_mapping_data["Move_Block"+block_indexes[i] ].image_name;
                    spriteBatch.Draw(_assets[(int)asset.box_bkg], this.Rectangle(gap+i*67, 672, 61, 66), Color.White);
                    // The block sprite comes from LevelPage's Game_Object texture, not from
                    // _assets, centred in its 61 by 66 box at offset (30, 33) with scale 0.46.
                    spriteBatch.Draw(LevelPage.Instance._textures[(int)PageAsset.Game_Object], Vector2(gap + i * 67+30, 672+33),
                       _sprites[block_image]._source, Color.White, _sprites[block_image].angle,
                       _sprites[block_image].center,0.46f, SpriteEffects.None, 0f);
                }
                
            }
            else
            {
                // One scale per power slot indexed by power_selected, so it must be 0 to 4 here.
                // Glow and icon are both centred at x 88 + 77 * power_selected plus x_shift and y
                // 705 plus y_shift; power 2 gives x 242 before the shift.
                float[] power_scale = new float[] { 0.475f, 0.4375f, 0.425f, 0.375f, 0.4375f };

                // rotated glow
                spriteBatch.Draw(_assets[(int)asset.Glow], Vector2(88 + power_selected * 77 + x_shift, 672 + 33 + y_shift), null, Color.White, rotation, Vector2(_assets[(int)asset.Glow].Width / 2, _assets[(int)asset.Glow].Height / 2), 0.60f, SpriteEffects.None, 0f);
                // power_scaled
                spriteBatch.Draw(_assets[(int)asset.select_Power + power_selected], Vector2(88 + power_selected * 77 + x_shift, 672 + 33 + y_shift), null, Color.White, 0f,
                   Vector2(_assets[(int)asset.select_Power + power_selected].Width / 2, _assets[(int)asset.select_Power + power_selected].Height / 2),
                   power_scale[power_selected],
                   SpriteEffects.None, 0f);

            }
             // The large icon at (75, 110) and 0.7 scale is drawn in both branches.
             spriteBatch.Draw(_assets[(int)asset.select_Power + power_selected], Vector2(75, 110), null, Color.White, 0f,
                Vector2(_assets[(int)asset.select_Power + power_selected].Width / 2, _assets[(int)asset.select_Power + power_selected].Height / 2),
                0.70f,
                SpriteEffects.None, 0f);

            // The title is drawn twice for a drop shadow: a faded chocolate copy one pixel left
            // and one down, then yellow text over it.
            spriteBatch.DrawString(gameFont, _power_titles[power_selected], Vector2(149, 41), Color.Chocolate * 0.5f, 0f, Vector2(0f, 0f), 0.80f, SpriteEffects.None, 0f);
            spriteBatch.DrawString(gameFont, _power_titles[power_selected], Vector2(150, 40), Color.Yellow, 0f, Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

            // Lines are split on '#' and stacked 25 pixels apart from y 90, each with the same
            // one-pixel shadow; a description without '#' gives one line.
            description_lines = _power_description[power_selected].Split('#');
            for (int i = 0; i < description_lines.Length; i++)
            {
                spriteBatch.DrawString(gameFont, description_lines[i], Vector2(159, 91 + i * 25), Color.Black * 0.5f, 0f, Vector2(0f, 0f), 0.45f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(gameFont, description_lines[i], Vector2(160, 90 + i * 25), Color.White, 0f, Vector2(0f, 0f), 0.45f, SpriteEffects.None, 0f);
            }
            #endregion

        }

        /// <summary>
        /// Caged item names: a cell whose name matches one of these exact, case-sensitive strings
        /// is drawn as its item via GemsTypeDraw with the ice-shine overlay. Any other name returns
        /// false.
        /// </summary>
        private bool CheckForCage(int i, int j)
        {
            if (_matrix[i, j] == "Fixed_Cage1_Block1" || _matrix[i, j] == "Fixed_Cage1_Block2" || _matrix[i, j] == "Fixed_Cage1_Block3" || _matrix[i, j] == "Fixed_Cage1_Block4" || _matrix[i, j] == "Fixed_Cage1_Block5" || _matrix[i, j] == "Fixed_Cage1_Block6" || _matrix[i, j] == "Fixed_Toy_One" || _matrix[i, j] == "Fixed_Toy_Two" || _matrix[i, j] == "Fixed_Toy_Three" || _matrix[i, j] == "Fixed_Toy_Four" || _matrix[i, j] == "Fixed_Bomb_Blast" || _matrix[i, j] == "Fixed_Horizontal_Blast" || _matrix[i, j] == "Fixed_Vertical_Blast" || _matrix[i, j] == "Fixed_Beach" || _matrix[i, j] == "Fixed_Easter_Egg" || _matrix[i, j] == "Fixed_Pig_Bank" || _matrix[i, j] == "Fixed_Color_Blast_1" || _matrix[i, j] == "Fixed_Color_Blast_2" || _matrix[i, j] == "Fixed_Color_Blast_3" || _matrix[i, j] == "Fixed_Color_Blast_4" || _matrix[i, j] == "Fixed_Color_Blast_5" || _matrix[i, j] == "Fixed_Color_Blast_6" || _matrix[i, j] == "Fixed_Jar1" || _matrix[i, j] == "Fixed_Jar2" || _matrix[i, j] == "Fixed_Jar3" || _matrix[i, j] == "Fixed_Jar4" || _matrix[i, j] == "Fixed_Jar5" || _matrix[i, j] == "Fixed_Jar6" || _matrix[i, j] == "Fixed_Thief_Pig" || _matrix[i, j] == "Fixed_Crab" || _matrix[i,j]=="Fixed_Pumpkin_One")
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Plain blocker names (brick variants, metal and gum): these cells are drawn straight from
        /// their mapping entry with no gem under them. Exact string matches only; any other name
        /// returns false.
        /// </summary>
        private bool CheckForFixed(int i, int j)
        {
            if (_matrix[i, j] == "Fixed_Brick" || _matrix[i, j] == "Fixed_Metal" || _matrix[i, j] == "Fixed_Brick_Layer_One" || _matrix[i, j] == "Fixed_Brick_Layer_Two" || _matrix[i, j] == "Fixed_Brick_Layer_Three" || _matrix[i, j] == "Fixed_Brick_Block1" || _matrix[i, j] == "Fixed_Brick_Layer_Four" || _matrix[i, j] == "Fixed_Brick_Block2" || _matrix[i, j] == "Fixed_Brick_Block3" || _matrix[i, j] == "Fixed_Brick_Block4" || _matrix[i, j] == "Fixed_Brick_Block5" || _matrix[i, j] == "Fixed_Brick_Block6" || _matrix[i, j] == "Fixed_Gum")
            {
                return true;
            }
            return false;
        }
    }
}
