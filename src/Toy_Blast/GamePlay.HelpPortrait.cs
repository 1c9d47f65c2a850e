/*
 * Draws the tutorial hint overlay for the step held in helpTextNumber. A switch picks the visual
 * setup for that step: it usually dims the screen with a translucent black rectangle, then redraws
 * the relevant board cells, items or power-up icon on top so they stand out. It may also add a
 * stretched eye sprite as a highlight and a hand pointer. Each case also fills in the hint text,
 * using '#' as a line break, along with the box position (xHelp, yHelp), the box scale and the
 * text size. Shared code after the switch adjusts those values, draws the text background and
 * centres each hint line inside it, so the box and text always come last and sit above everything
 * the case drew. The method writes fields such as eyePostion, eyeScale, xHelp, yHelp,
 * help_box_scale and text_area_box_height, so their values outlive the call. It must run inside an
 * open SpriteBatch Begin/End pair, because it only issues Draw and DrawString calls.
 */
using System;
using System.Linq;
using Shared;
using MonoGame.Extended;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Android.Content;
using SQLite;
using MonoGame.Extended.TextureAtlases;
using Android.Views;
using MonoGame.Extended.Particles;
using MonoGame.Extended.Particles.Modifiers.Interpolators;
using MonoGame.Extended.Particles.Modifiers;

namespace Toy_Blast
{
	internal  sealed partial class GamePlay : GameScreen
	{
		private void DrawHelpPortrait()
		{
			// Starts empty so a helpTextNumber with no matching case still reaches the shared
			// code. Split then yields one empty line, and the box is drawn at whatever xHelp and
			// yHelp already held, offset again below.
			string hint = "";
			// Default box scale before the switch. Every shown case sets its own value, and the
			// shared code multiplies it by 0.75 afterwards.
			help_box_scale = 1;
			// Offset from PowerUpImages.RainbowHammer used by the power-up cases (0 to 4) to pick
			// both the icon and its slot position. After the switch it is reused as the line
			// counter of the text loop.
			int portrait_index = 0;
			// Row and column start at -1 and are filled through out parameters. Case 4 reads a row
			// of -1 after its first lookup as the sign that it must try a second element name.
			int cell_row = -1;
			int cell_col = -1;
			// Base text scale for cases that do not override it. The shared code raises it by 1.2
			// only after it has been used for line spacing, so 0.4 draws at 0.48.
			float textSize = 0.4f;
			// Each case number is one tutorial step; the cases cover 1 through 60 with no gaps.
			switch (helpTextNumber)
			{
				case 1:
					{
						// Fixed screen coordinates, not derived from the grid, so this highlight
						// only lines up with the board layout it was placed for.
						eyePostion = new Vector2(273, 367);
						eyeScale = new Vector2(5.7f, 1.3f);
						// eyePostion and eyeScale are set before this call, which itself passes
						// only a cell; cell (1,5) is also passed to DrawHand below.
						DrawEye(1,5);
						hint = "Tap on group of 2 or more#cubes to collect them!";
						xHelp = 75;
						yHelp = 80;
						help_box_scale = 1;
						DrawHand(1,5);
						break;

					}

				// This step draws no dimming rectangle, so the board stays at full brightness and
				// only the eye sprite and box are added.
				case 2:
					{
						hint = "Collect required cubes#to finish the level!";
						xHelp = 40;
						yHelp = 160;
						help_box_scale = 1;
						eyePostion = new Vector2(280,55);
						eyeScale = new Vector2(5.2f, 3f);
						// Origin is the texture centre, so eyePostion is the middle of the
						// highlight. The unequal X and Y scale stretches the eye sprite into the
						// 5.2 by 3 shape used here.
						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						break;
					}

				case 3:
					{
						// A full-screen black rectangle at 50% opacity dims the whole frame.
						// Anything drawn after it appears bright, which is why the cells are
						// redrawn next, in this order.
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						// Redraws these five cells above the dimmed layer so they are the only
						// board pieces shown at full brightness.
						DrawGems(3, 2);
						DrawGems(3, 3);
						DrawGems(3, 4);
						DrawGems(2, 3);
						DrawGems(2, 4);

						eyePostion = new Vector2(258, 375);
						eyeScale = new Vector2(4.6f, 2.7f);
						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Try matching five cubes#to see what happens!";
						xHelp = 40;
						yHelp = 70;
						help_box_scale = 1;
						DrawHand(3, 3);
						break;
					}

				case 4:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						// Looks up the horizontal rocket and returns its cell. The returned row
						// and column feed both the eye position and the hand.
						Draw_Help_element("Move_Horizontal_Blast", out cell_row, out cell_col);
						// A row of -1 means no horizontal rocket was reported, so the vertical
						// rocket is tried with the same out variables.
						if (cell_row == -1)
						{
							Draw_Help_element("Move_Vertical_Blast", out cell_row, out cell_col);
						}
						
						// Converts the found cell to the pixel centre of that cell: gap plus index
						// times cell size plus half a cell. For example, leftGap 20, col 3 and
						// imageWidth 60 give X = 20 + 180 + 30 = 230.
						eyePostion = new Vector2(leftGap + cell_col * imageWidth + imageWidth / 2, upperGap + cell_row * imageHeight + imageHeight / 2);
						eyeScale = new Vector2(2.7f, 2.6f);
						

						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Great! Now click the Rocket#to see what it does!";
						xHelp = 40;
						yHelp = 110;
						help_box_scale = 1;
						// The hand uses the same looked-up cell as the eye, so both follow
						// wherever the rocket actually sits.
						DrawHand(cell_row, cell_col);
						break;
					}

				case 5:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						DrawGems(3, 2);
						DrawGems(3, 3);
						DrawGems(3, 4);
						DrawGems(2, 2);
						DrawGems(2, 3);
						DrawGems(2, 4);
						DrawGems(1, 3);

						eyePostion = new Vector2(253, 394);
						eyeScale = new Vector2(5, 4.7f);
						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Now click a match#of seven cubes";
						xHelp = 70;
						yHelp = 70;
						// 0.9 becomes 0.675 after the shared ×0.75, giving a box about 297 by 96
						// in the nominal 440 by 143 text area.
						help_box_scale = 0.9f;
						DrawHand(2,3);
						break;
					}

				case 6:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						// Same lookup pattern as case 4, but with no fallback name, so the cell
						// values come straight from this single call.
						Draw_Help_element("Move_Bomb_Blast", out cell_row, out cell_col);

						eyePostion = new Vector2(leftGap + cell_col * imageWidth + imageWidth / 2, upperGap + cell_row * imageHeight + imageHeight / 2);
						eyeScale = new Vector2(2.7f, 2.6f);

						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Excellent! Click the BOMB#to clear its neighbours!";
						xHelp = 40;
						yHelp = 130;
						help_box_scale = 1;
						// A smaller text scale is used here; after the shared ×1.2 it draws at
						// 0.42.
						textSize = 0.35f;
						DrawHand(cell_row, cell_col);
						break;
					}

				case 7:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						DrawGems(4, 3);
						DrawGems(4, 4);
						DrawGems(4, 5);
						DrawGems(3, 3);
						DrawGems(3, 4);
						DrawGems(3, 5);
						DrawGems(2, 3);
						DrawGems(2, 4);
						DrawGems(2, 5);

						// Fixed coordinates sized to cover the 3 by 3 block of cells redrawn above
						// (rows 2 to 4, columns 3 to 5).
						eyePostion = new Vector2(248, 397);
						eyeScale = new Vector2(4.6f, 6.1f);
						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Match 9 cubes to create#a very special item!";
						xHelp = 45;
						yHelp = 60;
						help_box_scale = 1;
						DrawHand(3, 4);

						break;
					}
				case 8:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						// Finds the disco ball's cell the same way as the rocket and bomb steps,
						// and reuses it for the eye and the hand.
						Draw_Help_element("Move_Color_Blast_2", out cell_row, out cell_col);

						eyePostion = new Vector2(leftGap + cell_col * imageWidth + imageWidth / 2, upperGap + cell_row * imageHeight + imageHeight / 2);
						eyeScale = new Vector2(2.7f, 2.6f);

						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Amazing! Click the Disco Ball to#collect every cubes of that color!";
						xHelp = 40;
						yHelp = 120;
						help_box_scale = 1;
						textSize = 0.35f;
						DrawHand(cell_row, cell_col);

						break;
					}
				case 9:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						// This overload takes no out parameters, so it only draws the element. The
						// eye and hand below therefore use fixed values.
						Draw_Help_element("Move_Horizontal_Blast");
						Draw_Help_element("Move_Bomb_Blast");

						eyePostion = new Vector2(274, 410);
						eyeScale = new Vector2(3.7f, 1.6f);
						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White, 0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Click 2 special items to#make a special effect";
						xHelp = 60;
						yHelp = 135;
						help_box_scale = 1;
						DrawHand(4,5);
						break;
					}

				case 10:
					{
						// Darker 75% overlay, used by the later steps, compared with the 50%
						// overlay of the earlier ones.
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Toy_One");
						Draw_Help_element("Move_Toy_Two");

						// This step draws no hand and no eye; only the two toy elements and the
						// box stand out from the overlay.
						hint = "Bring the bunnies to the#ground to collect them";
						xHelp = 40;
						yHelp = 320;
						help_box_scale = 1;
						break;
					}

				case 11:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						portrait_index = 0;
						// The icon index is RainbowHammer plus portrait_index, so the five
						// power-up steps rely on consecutive PowerUpImages entries. The slot X is
						// 88 + index × 77 + x_shift, which gives 88 + x_shift here and 396 +
						// x_shift for index 4.
						spriteBatch.Draw(_assets[(int)PowerUpImages.RainbowHammer + portrait_index],
									new Vector2(88 + portrait_index * 77 + x_shift, 705f + y_shift), null, Color.White,
									0, new Vector2(_assets[(int)PowerUpImages.RainbowHammer + portrait_index].Width / 2, _assets[(int)PowerUpImages.RainbowHammer + portrait_index].Height / 2), 0.38f, SpriteEffects.None, 0);

						hint = "Click here to select#the Hammer!";
						xHelp = 10;
						// The box Y follows the power-up bar by adding bottom_powers_down_shift,
						// truncated to int, so the hint moves with the bar.
						yHelp = 500 + (int)bottom_powers_down_shift;
						help_box_scale = 0.7f;
						textSize = 0.325f;
						// The hand animation is drawn at exactly the icon's centre coordinates, so
						// it points at the slot chosen by portrait_index.
						_hand_spine.Draw(spriteBatch, 88 + portrait_index * 77 + x_shift, 705f + y_shift);
						break;
					}

				case 12:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						DrawGems(4, 4);
						eyeScale = new Vector2(3, 3);

						// Only eyeScale is set before this call; eyePostion keeps whatever value
						// it last held, and the call receives cell (4,4).
						DrawEye(4,4);
						hint = "Click this cube to blast it";
						xHelp = 80;
						yHelp = 170;
						help_box_scale = 0.8f;
						textSize = 0.375f;
						DrawHand(4,4);

						break;
					}
				case 13:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.5f);
						
						DrawGems(4, 3);
						DrawGems(4, 4);
						DrawGems(4, 5);

						eyeScale = new Vector2(5, 1.5f);
						DrawEye(4,4);

						// The beach element is drawn after the three cells, so where they overlap
						// it appears on top.
						Draw_Help_element("Move_Beach");
						
						
						hint = "Make a match next to an#acorn to collect it";
						xHelp = 80;
						yHelp = 170;
						help_box_scale = 0.8f;
						textSize = 0.37f;
						DrawHand(4,4);

						break;
					}

				case 14:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						portrait_index = 1;
						// Same slot formula with index 1, giving X = 165 + x_shift; the icon is
						// drawn at a smaller scale of 0.35.
						spriteBatch.Draw(_assets[(int)PowerUpImages.RainbowHammer + portrait_index],
									new Vector2(88 + portrait_index * 77 + x_shift, 705f + y_shift), null, Color.White,
									0, new Vector2(_assets[(int)PowerUpImages.RainbowHammer + portrait_index].Width / 2, _assets[(int)PowerUpImages.RainbowHammer + portrait_index].Height / 2), 0.35f, SpriteEffects.None, 0);

						hint = "Click here to select#the Row Cleaner!";
						xHelp = 5;
						yHelp = 460 + (int)bottom_powers_down_shift;
						help_box_scale = 0.8f;
						textSize = 0.375f;
						_hand_spine.Draw(spriteBatch, 88 + portrait_index * 77 + x_shift, 705f + y_shift);
						break;
					}
				case 15:
					{
						// No overlay is drawn in this step. The 24.1 by 1.3 scale stretches the
						// eye into a thin band across the screen width to mark one row.
						eyePostion = new Vector2(240, 400);
						eyeScale = new Vector2(24.1f, 1.3f);

						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White,
							0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);
						hint = "Click here to clear elements#of this row";
						xHelp = 80;
						yHelp = 200;
						help_box_scale = 0.8f;
						textSize = 0.35f;
						// The hand is placed at the band's centre, read from eyePostion rather
						// than from a grid cell.
						_hand_spine.Draw(spriteBatch, eyePostion.X, eyePostion.Y);
						break;
					}

				case 16:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						// Scans every cell, bottom row first. Only cells that hold an item
						// (anything other than "None") and are flagged in _Bubble_matrix are
						// redrawn above the overlay.
						for (int row = rows - 1; row >= 0; row--)
						{
							for (int col = 0; col < cols; col++)
							{
								if (_matrix[row, col] != "None" && _Bubble_matrix[row, col] == true)
								{

									DrawGems(row, col);
									// The bubble sprite is drawn after the cell's gem, at the same
									// cell centre, so it layers over the gem. Its texture, source
									// rectangle, angle, origin and scale all come from the
									// "Bubble" mapping entry.
									spriteBatch.Draw(_assets[_image_mapping_data["Bubble"].texture_index],
										new Vector2(leftGap + col * imageWidth + imageWidth / 2,
										upperGap + row * imageHeight + imageHeight / 2), _sprites[_image_mapping_data["Bubble"].image_name]._source, Color.White,
										_sprites[_image_mapping_data["Bubble"].image_name].angle,
										_sprites[_image_mapping_data["Bubble"].image_name].center,
										_image_mapping_data["Bubble"].scale, SpriteEffects.None, 0);
								}
							}
						}

						hint = "Make a match on the#Bubble to clear it";
						xHelp = 80;
						yHelp = 70;
						help_box_scale = 0.83f;
						textSize = 0.375f;
						DrawHand(2, 3);
						break;

					}

				case 17:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						portrait_index = 2;
						// Index 2 places this icon at X = 242 + x_shift; the icon scale is 0.34.
						spriteBatch.Draw(_assets[(int)PowerUpImages.RainbowHammer + portrait_index],
									new Vector2(88 + portrait_index * 77 + x_shift, 705f + y_shift), null, Color.White,
									0, new Vector2(_assets[(int)PowerUpImages.RainbowHammer + portrait_index].Width / 2, _assets[(int)PowerUpImages.RainbowHammer + portrait_index].Height / 2), 0.34f, SpriteEffects.None, 0);

						hint = "Click here to select#the Column Cleaner!";
						xHelp = 80;
						yHelp = 480 + (int)bottom_powers_down_shift;
						help_box_scale = 0.8f;
						textSize = 0.37f;
						_hand_spine.Draw(spriteBatch, 88 + portrait_index * 77 + x_shift, 705f + y_shift);
						break;
					}

				case 18:
					{
						eyePostion = new Vector2(247, 445);
						// Tall, narrow stretch (1.3 by 12.1) that marks a single column, the
						// vertical counterpart of case 15.
						eyeScale = new Vector2(1.3f, 12.1f);

						spriteBatch.Draw(SpriteArray[(int)PopUpImages.eye], eyePostion, null, Color.White,
							0, new Vector2(SpriteArray[(int)PopUpImages.eye].Width / 2, SpriteArray[(int)PopUpImages.eye].Height / 2), eyeScale, SpriteEffects.None, 0);

						hint = "Click here to clear elements#of this column";
						xHelp = 80;
						yHelp = 170;
						help_box_scale = 0.85f;
						textSize = 0.33f;
						DrawHand(4,4);
						break;
					}

				case 19:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						DrawGems(3,1);
						DrawGems(3,2);
						DrawGems(3,3);
						// The fixed brick is drawn after the three gems of row 3 that the hand
						// points into.
						Draw_Help_element("Fixed_Brick");

						hint = "Make a match next to#purple stone to break it";
						xHelp = 80;
						yHelp = 80;
						help_box_scale = 0.89f;
						textSize = 0.37f;
						DrawHand(3,2);
						break;
					}

				case 20:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						portrait_index = 3;
						// Index 3 places this icon at X = 319 + x_shift, with scale 0.3.
						spriteBatch.Draw(_assets[(int)PowerUpImages.RainbowHammer + portrait_index],
									new Vector2(88 + portrait_index * 77 + x_shift, 705f + y_shift
									  ), null, Color.White, 0,
									new Vector2(_assets[(int)PowerUpImages.RainbowHammer + portrait_index].Width / 2, _assets[(int)PowerUpImages.RainbowHammer + portrait_index].Height / 2), 0.3f, SpriteEffects.None, 0);

						hint = "Click here to select#the Color Crystal!";
						xHelp = 105;
						yHelp = 480 + (int)bottom_powers_down_shift;
						help_box_scale = 0.83f;
						textSize = 0.375f;
						_hand_spine.Draw(spriteBatch, 88 + portrait_index * 77 + x_shift, 705f + y_shift);
						break;
					}

				case 21:
					{
						// No overlay in this step; eyeScale is set to a uniform 2 before the eye
						// is drawn for cell (3,4).
						eyeScale = new Vector2(2f, 2f);
						DrawEye(3,4);
						hint = "Click this cube to collect or#remove all same color cubes";
						xHelp = 60;
						yHelp = 130;
						help_box_scale = 0.88f;
						textSize = 0.35f;
						DrawHand(3,4);

						break;
					}

				case 22:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						for (int row = rows - 1; row >= 0; row--)
						{
							for (int col = 0; col < cols; col++)
							{
								// Redraws every non-empty cell for which CheckForCage reports
								// true, then overlays the ice shine at that cell's centre.
								if (_matrix[row, col] != "None" && CheckForCage(row,col))
								{
									DrawGems(row, col);
									// The shine is drawn with scale 0.55 after the gem, so it
									// covers the gem rather than the other way round.
									_ice_shine.Draw(spriteBatch, 0, new Vector2(leftGap + col * imageWidth + imageWidth / 2,
									upperGap + row * imageHeight + imageHeight / 2), 0.55f);
								}
							}
						}

						// These two cells are redrawn whether or not they are caged, so the target
						// cell (1,0) that the hand points at stays visible.
						DrawGems(1, 0);
						DrawGems(0, 0);

						hint = "Make a color match next#to Ice to break it";
						xHelp = 80;
						yHelp = 340;
						help_box_scale = 0.85f;
						textSize = 0.375f;
						DrawHand(1, 0);
						break;
					}
				case 23:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						portrait_index = 4;
						// Index 4 is the last slot, at X = 396 + x_shift, and selects the fifth
						// image after RainbowHammer.
						spriteBatch.Draw(_assets[(int)PowerUpImages.RainbowHammer + portrait_index],
									new Vector2(88 + portrait_index * 77 + x_shift, 705f + y_shift), null, Color.White,
									0, new Vector2(_assets[(int)PowerUpImages.RainbowHammer + portrait_index].Width / 2, _assets[(int)PowerUpImages.RainbowHammer + portrait_index].Height / 2), 0.35f, SpriteEffects.None, 0);

						hint = "Click here to select the#Color Changer!";
						xHelp = 160;
						yHelp = 480 + (int)bottom_powers_down_shift;
						help_box_scale = 0.8f;
						textSize = 0.37f;
						_hand_spine.Draw(spriteBatch, 88 + portrait_index * 77 + x_shift, 705f + y_shift);
						break;
					}

				case 24:
					{
						eyeScale = new Vector2(2f, 2f);

						DrawEye(4,4);

						hint = "Click this cube to change#its color";
						xHelp = 80;
						yHelp = 190;
						help_box_scale = 0.8f;
						textSize = 0.37f;
						DrawHand(4,4);

						break;
					}

				case 25:
					{
						// Text only: no overlay, eye or hand is drawn, and the box is placed at
						// (140, 320) before the shared offset.
						hint = "Choose a color here to#change cube's color";
						xHelp = 140;
						yHelp = 320;
						help_box_scale = 1;
						break;
					}

				case 26:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						for (int row = rows - 1; row >= 0; row--)
						{
							for (int col = 0; col < cols; col++)
							{
								// Only cells holding exactly "Fixed_Ice" are redrawn here, using
								// that name's mapping entry for texture and sprite data.
								if (_matrix[row, col] == "Fixed_Ice")
								{
									var image_name  = _image_mapping_data[_matrix[row, col]].image_name;
									var texture_index = _image_mapping_data[_matrix[row, col]].texture_index;
									// The sprite is drawn rotated an extra 90 degrees beyond its
									// stored angle. Y is scaled 1.1 times more than X, and both
									// are multiplied by scale_for_orientation.
									spriteBatch.Draw(_assets[texture_index],
												new Vector2(leftGap + col * imageWidth + imageWidth / 2,
												upperGap + row * imageHeight + imageHeight / 2), _sprites[image_name]._source, Color.White,
												_sprites[image_name].angle + MathHelper.ToRadians(90), _sprites[image_name].center,
												new Vector2(_image_mapping_data[_matrix[row, col]].scale * scale_for_orientation, _image_mapping_data[_matrix[row, col]].scale* 1.1f * scale_for_orientation), SpriteEffects.None, 0);
								}
							}
						}
						// Three '#' markers split this hint into three lines, which the shared
						// code centres as a block.
						hint = "Watch out for the Spider-Web.#if you don't clear it,#the web will expand.";
						xHelp = 60;
						yHelp = 260;
						help_box_scale = 0.9f;
						textSize = 0.35f;
						break;
					}

				case 27:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						// Four separate element names are drawn one after another above the
						// overlay.
						Draw_Help_element("Fixed_Brick_Block1");
						Draw_Help_element("Fixed_Brick_Block2");
						Draw_Help_element("Fixed_Brick_Block3");
						Draw_Help_element("Fixed_Brick_Block4");

						hint = "Make a color match next to a#Chewing-Gum to collect it.";
						xHelp = 40;
						yHelp = 170;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 28:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						// Four fixed cells are redrawn, and no hand is drawn for this step.
						DrawGems(1, 4);
						DrawGems(4, 1);
						DrawGems(4, 4);
						DrawGems(4, 7);

						hint = "Clear the bomb cube#before it explodes.";
						xHelp = 75;
						yHelp = 460;
						help_box_scale = 0.8f;
						textSize = 0.375f;
						break;
					}

				case 29:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Pig_Bank");

						hint = "Treasure Chest can be cleared#with Rocket or Bomb";
						xHelp = 60;
						yHelp = 500;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 30:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						// Every rotor in _listOfRotor is drawn above the overlay using its own
						// Draw, with no per-cell filtering here.
						for (int i = 0; i < _listOfRotor.Count; i++)
						{
							_listOfRotor[i].Draw(spriteBatch);
						}

						hint = "Match all colors next to the#Cookie-Raindow to collect it!";
						xHelp = 60;
						yHelp = 60;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}
				case 31:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						// nameof turns Itemtype.Hat into the plain string "Hat", so the name is
						// checked at compile time rather than written as a literal.
						Draw_Help_Contains_String(nameof(Itemtype.Hat));

						hint = "Match same color next to a#Magic Egg to see what's inside!";
						xHelp = 60;
						yHelp = 120;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 32:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Contains_String(nameof(Itemtype.Crystal));

						hint = "These crystal cubes changes color#after every move you make!";
						xHelp = 40;
						yHelp = 30;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 33:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Easter_Egg");

						hint = "Make 2 matches next to the#Easter Egg to get the chocolate!";
						xHelp = 40;
						yHelp = 50;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 34:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						// All bowling items are drawn through their own Draw; case 44 repeats this
						// same loop with a different hint.
						for (int i = 0; i < _listOfBowling.Count; i++)
						{
							_listOfBowling[i].Draw(spriteBatch);
						}

						hint = "Make matches next to Brownie#Plate to collect brownies!";
						xHelp = 40;
						yHelp = 130;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 35:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						DrawGems(0, 3);
						DrawGems(1, 3);

						hint = "Match 2 Glass-Case together#to break the glass!";
						xHelp = 40;
						yHelp = 40;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						DrawHand(1, 3);
						break;
					}

				case 36:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						DrawGems(1, 3);
						DrawGems(1, 4);

						hint = "Now match 2 cracked Glass-Case#to collect the Butterfly!";
						xHelp = 40;
						yHelp = 50;
						help_box_scale = 1;
						textSize = 0.375f;
						DrawHand(1, 3);
						break;
					}

				case 37:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Thief_Pig");

						hint = "Clear the Closed Treasure chest by#using Rocket or Bomb two times!";
						xHelp = 40;
						yHelp = 470;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 38:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						for (int i = 0; i < _list_of_fixed_items.Count; i++)
						{
							// Only the upper layer of each fixed item is drawn above the overlay,
							// not the full item.
							_list_of_fixed_items[i].DrawUpperLayer(spriteBatch);
						}

						hint = "Watch out! The Spider generates#web and it can not be cleared!";
						xHelp = 40;
						yHelp = 340;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 39:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						// Fixed items are drawn by name through a separate helper from the one
						// used for movable elements.
						Draw_Help_Fixed_Items("Fixed_Toaster");

						hint = "Make matches next to the#Cookie-Jar and collect cookies!";
						xHelp = 60;
						yHelp = 110;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 40:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						// Six jar element names are drawn one by one, each above the overlay.
						Draw_Help_element("Move_Jar1");
						Draw_Help_element("Move_Jar2");
						Draw_Help_element("Move_Jar3");
						Draw_Help_element("Move_Jar4");
						Draw_Help_element("Move_Jar5");
						Draw_Help_element("Move_Jar6");

						hint = "Make a color match next to#a Candle to collect it!";
						xHelp = 50;
						yHelp = 20;
						help_box_scale = 0.95f;
						textSize = 0.375f;
						break;
					}

				case 41:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Fixed_Items("Fixed_Canon_One");

						hint = "Make 3 matches next to the#Acorn-Machine to create Acorns!";
						xHelp = 40;
						yHelp = 100;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 42:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Pumpkin_One");

						hint = "Make 3 matches next to the#chocolate to collect the#Chocolate Cake!";
						xHelp = 40;
						yHelp = 40;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 43:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Fixed_Items("Fixed_Washer_One");

						hint = "Make 3 matches next to a#Washer to generate Bubbles!";
						xHelp = 60;
						yHelp = 60;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 44:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						for (int i = 0; i < _listOfBowling.Count; i++)
						{
							_listOfBowling[i].Draw(spriteBatch);
						}

						hint = "Make a color match next to#Bowling Pins to knock them down!";
						xHelp = 40;
						yHelp = 130;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 45:
					{
						spriteBatch.Draw(screenManager.blank,new Rectangle(0,0,Device_Width,Device_Height), Color.Black * 0.75f);
						// Three elements are shown together: the metal brick and the two specials
						// that the hint names as able to clear it.
						Draw_Help_element("Fixed_Metal");
						Draw_Help_element("Move_Bomb_Blast");
						Draw_Help_element("Move_Vertical_Blast");

						hint = "This Brick can be cleared#with Rocket or Bomb!";
						xHelp = 60;
						yHelp = 160;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 46:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Ufo_One");

						hint = "Match cubes next to Apples twice#in a row to collect them!";
						xHelp = 40;
						yHelp = 110;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 47:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Fixed_Items("Fixed_Carton_One");

						hint = "Make 3 matches next to an Egg#Maker to generate Easter eggs!";
						xHelp = 40;
						yHelp = 80;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 48:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						// Both toaster variants are drawn so the two coloured cookie jars appear
						// together.
						Draw_Help_Fixed_Items("Fixed_Toaster1");
						Draw_Help_Fixed_Items("Fixed_Toaster2");

						hint = "Make a color match next to#Colored Cookie jar to collect#the cookies!";
						xHelp = 40;
						yHelp = 55;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 49:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Crab");

						hint = "Butterfly swaps with a cube on#every move.It can be cleared#with Rocket or Bomb!";
						xHelp = 40;
						yHelp = 120;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 50:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						// Each stack item draws itself above the overlay; the list order decides
						// which one lands on top where they overlap.
						for (int i = 0; i < _listOfStack.Count; i++)
						{
							_listOfStack[i].Draw(spriteBatch);
						}

						hint = "Make a color match with the#topmost ring next to the#Stacker toys!";
						xHelp = 40;
						yHelp = 150;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 51:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Soap");

						hint = "Clear Soap with Rocket or#Bomb to create Bubbles!";
						xHelp = 55;
						yHelp = 180;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 52:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Fixed_Items("Fixed_LaunchPad_One");

						hint = "Make 3 matches next to a#Launch-Pad to launch#Rocket Toy!";
						xHelp = 55;
						yHelp = 150;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 53:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Contains_String(nameof(Itemtype.Fly));

						hint = "Make 2 color matches next#to a box to break it!";
						xHelp = 60;
						yHelp = 60;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 54:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Contains_String(nameof(Itemtype.Teddy));

						hint = "Put Teddy Bear in the#box to collect it!";
						xHelp = 60;
						yHelp = 80;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 55:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						// Here the name is a literal string rather than a nameof expression.
						Draw_Help_Contains_String("Move_Shell");

						hint = "Make a match next to a Jar#to colour it, then make a#color match to collect it!";
						xHelp = 40;
						yHelp = 10;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 56:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Fixed_Items("Fixed_Coin_One");

						hint = "Make 4 matches next to ice#stone to collect a Coin!";
						xHelp = 40;
						yHelp = 50;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 57:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_Contains_String("Move_Gum");

						hint = "Make 2 matches next to a#Cream Cup to collect it!";
						xHelp = 40;
						yHelp = 30;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 58:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);

						// Each statue in _listOfStatue is drawn above the overlay by its own Draw
						// method.
						for (int i = 0; i < _listOfStatue.Count; i++)
						{
							_listOfStatue[i].Draw(spriteBatch);
						}

						hint = "Use Rocket or Bomb three times#to break the stone and#collect a Ring!";
						xHelp = 40;
						yHelp = 40;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

				case 59:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Duck_Yes");

						hint = "Make a match next to a Duck#before it disappears!";
						xHelp = 60;
						yHelp = 80;
						help_box_scale = 0.9f;
						textSize = 0.375f;
						break;
					}

				case 60:
					{
						spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
						Draw_Help_element("Move_Ginger");

						hint = "Bring the Caterpillers to the#ground to collect them!";
						xHelp = 40;
						yHelp = 280;
						help_box_scale = 1;
						textSize = 0.375f;
						break;
					}

			}
			// Shared offset applied to every step: case 1's (75, 80) becomes (100, 50). Because
			// the fields are offset in place, each case must assign them fresh every call.
			xHelp += 25;
			yHelp -= 30;
			// Scales the chosen box size down: 1 becomes 0.75, 0.8 becomes 0.6 and 0.9 becomes
			// 0.675.
			help_box_scale *= 0.75f;
			// The nominal text area used to centre the lines is 440 by 143 scaled. At 0.75 that is
			// 330 by 107, since (int) truncates 107.25. text_area_box_height is a field, so it
			// keeps this value after the call.
			int text_area_box_width = (int)((440) * help_box_scale);
			text_area_box_height = (int)((143) * help_box_scale);

			// The background is drawn at the textBack texture's own size times the scale. Text
			// centring instead uses the 440 by 143 area above, so the two line up only if the
			// texture matches those proportions.
			int text_area_box_scaled_width = (int)(SpriteArray[(int)PopUpImages.textBack].Width * help_box_scale);
			int text_area_box_scaled_height = (int)(SpriteArray[(int)PopUpImages.textBack].Height * help_box_scale);

			// Line spacing is 1.75 times the height of "W" in moves_font, times the base textSize
			// before the 1.2 boost. For example, a height of 40 at textSize 0.4 gives 28 pixels
			// per line.
			float string_height = (textSize) * moves_font.MeasureString("W").Height * 1.75f;
			// Inner padding of 21 by 34 scaled with the box; at scale 0.75 that is 15.75 by 25.5.
			float string_init_width = (21) * help_box_scale;
			float string_init_height = (34) * help_box_scale;
			spriteBatch.Draw(SpriteArray[(int)PopUpImages.textBack], new Rectangle(xHelp, yHelp, text_area_box_scaled_width,
				text_area_box_scaled_height), Color.White);

			// '#' marks line breaks: "Tap on group of 2 or more#cubes to collect them!" becomes
			// two lines.
			var hint_lines = hint.Split('#');

			// Boosts the draw scale only after string_height is fixed, so line spacing keeps the
			// smaller base value while glyphs grow by 20%.
			textSize *= 1.2f;
			// Reuses portrait_index as the line counter; its switch-time value is no longer needed
			// at this point.
			for (portrait_index = 0; portrait_index < hint_lines.Count(); portrait_index++)
			{
				// X centres each line: box left plus padding plus half the spare width. Y centres
				// the whole block and then steps down by string_height per line. For example,
				// xHelp 100, width 330 and a line measuring 500 at scale 0.48 (240) give X = 100 +
				// 15.75 + 45 = 160.75. With yHelp 50, height 107, two lines and spacing 28, Y = 50
				// + 25.5 + 25.5 = 101, then 129. The origin is (0,0), so these are top-left
				// positions.
				spriteBatch.DrawString(GameScreen.gameFont, hint_lines[portrait_index], new Vector2(xHelp + string_init_width +
					(text_area_box_width - textSize * GameScreen.gameFont.MeasureString(hint_lines[portrait_index]).X) / 2, yHelp + string_init_height +
					(text_area_box_height - hint_lines.Count() * string_height) / 2 + portrait_index * string_height), Color.Chocolate, 0,
					new Vector2(0, 0), textSize, SpriteEffects.None, 0);
			}
		}
        

    }
}
