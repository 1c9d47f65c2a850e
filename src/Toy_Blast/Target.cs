/*
 * Builds one level-goal icon from a board cell code. The constructor maps the code to an image
 * key, a sprite name, a texture slot and a base scale, then places the icon in one of four slots
 * chosen by screen orientation. The game calls Scale to start a short pulse and Update once per
 * frame to run it. The Draw overloads render the icon either at its slot with the pulse applied,
 * or at a caller-given point with a fixed scale. Two counters start equal to the goal count and
 * are read and written through properties.
 */
using System;
using TweenEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Toy_Blast
{
	class Target : Shared.StaticThing
	{
		/// <summary>
		/// _index is the key looked up in GamePlay's image mapping table and is also exposed
		/// through Index; _image_name is the key into GamePlay._sprites that every Draw overload
		/// uses.
		/// </summary>
		string _image_name, _index;

		/// <summary>
		/// Extra scale added on top of _default_scale during a pulse; it stays 0 outside a pulse,
		/// so the plain Draw shows the base size.
		/// </summary>
		float _scale;
		/// <summary>
		/// Starts equal to _level_display_count, since both come from the constructor's count, but
		/// each has its own setter, so callers may change them independently.
		/// </summary>
		int _target_count;
		/// <summary>
		/// isScale marks a running pulse; isUp tells Update whether the pulse is still growing or
		/// has turned to shrink.
		/// </summary>
		bool isScale, isUp;
		public float _default_scale;
		public int _level_display_count, _texture_index;
		int matrix_value;
		public Vector2 position;

		public Target(int _matrix_value, int count, int _positionNo, int _rotor_leaf)
		{
			this.matrix_value = _matrix_value;
			// Base scale kept by codes whose case sets none, namely 10, 69, 207, 269 and 479;
			// every other case overwrites it.
			_default_scale = 0.45f;
			// Each case picks the mapping key for one board code and, for most codes, reads the
			// sprite name and texture slot from GamePlay.Instance._image_mapping_data, so that
			// table must already hold the key when a Target is built.
			switch (matrix_value)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
					// Codes 1 to 6 share one branch and the code itself is appended, so code 4
					// looks up Move_Block4.
					_index = "Move_Block" + matrix_value;
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.46f;
					break;
				case 41:
				case 42:
				case 43:
				case 44:
				case 45:
				case 46:

					// Codes 41 to 46 keep only the last digit: 43 % 10 is 3, giving
					// Move_Block_Crystal3.
					_index = "Move_Block_Crystal" + (matrix_value % 10);
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.4f;
					break;

				case 8:
					_index = "Move_Toy_One";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.475f;
					break;
				case 18:
					_index = "Move_Toy_Two";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.475f;
					break;

				case 300:
					_index = "Move_Bomb_Blast";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.4f;
					break;
				case 28:
					_index = "Move_Toy_Three";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.475f;
					break;
				case 38:
					_index = "Move_Toy_Four";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.475f;
					break;

				case 7:
					_index = "Move_Beach";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.5f;
					break;

				case 57:
					_index = "Move_Pig_Bank";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.45f;
					break;

				case 900:
					_index = "H_V_Blast";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.5f;
					break;

				case 800:
					_index = "Collect_Color_Blast";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.23f;
					break;

				case 10:
					_index = "Bubble";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					break;

				case 50:
					_index = "Cage";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.48f;
					break;
				case 9:
					_index = "Fixed_Brick";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.48f;
					break;
				case 219:
					_index = "Fixed_Metal";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.65f;
					break;

				case 89:
					_index = "Colored_Brick";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.32f;
					break;
				case 79:
					_index = "Fixed_Ice";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.45f;
					break;
				case 189:
					_index = "Toast";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.44f;
					break;
				case 69:
					// The rotor image depends on the leaf count passed in: 4, 5 and 6 pick the
					// four-, five- and six-colored rotor keys.
					if (_rotor_leaf == 4)
					{
						_index = "Four_Colored_Rotor";
						_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
						_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					}
					else if (_rotor_leaf == 5)
					{
						_index = "Five_Colored_Rotor";
						_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
						_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					}
					else if (_rotor_leaf == 6)
					{
						_index = "Six_Colored_Rotor";
						_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
						_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					}
					break;

				case 30:
					_index = "Hat";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.6f;
					break;
				case 80:
					_index = "Jar";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.55f;
					break;
				case 77:
					_index = "Chicken";
					// Chicken, Pearl, Tube and Shell skip the mapping table and set the sprite
					// name and texture slot 13 directly.
					_image_name = "Chicken";
					_texture_index = 13;
					this._default_scale = 0.8f;
					break;
				case 107:
					_index = "Pearl";
					_image_name = "Pearl";
					_texture_index = 13;
					this._default_scale = 0.55f;
					break;
				case 169:
					_index = "Bowling_Pin";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.5f;
					break;
				case 269:
					_index = "Colored_Bowling_Pin";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					break;
				case 479:
					_index = "Tube";
					_image_name = "Tube";
					_texture_index = 13;
					break;
				case 68:
					_index = "Move_Cat";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.5f;
					break;
				case 90:
					_index = "ButterFly";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.82f;
					break;
				case 709:
					_index = "Fixed_Coin_Four";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.3f;
					break;
				case 719:
					_index = "Fixed_Gum";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.3f;
					break;
				case 729:
					_index = "Ring";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.3f;
					break;


				case 127:
					_index = "Move_Ginger";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.5f;
					break;
				case 97:
					_index = "Move_Ufo_Two";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.7f;
					break;
				case 137:
					_index = "Shell";
					// The key stays Shell, which Index returns, while drawing uses the
					// Shell_Colored sprite.
					_image_name = "Shell_Colored";
					_texture_index = 13;
					this._default_scale = 0.45f;
					break;
				case 177:
					_index = "Move_Crab";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.85f;
					break;
				case 207:
					_index = "Box_Teddy";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					break;
				case 128:
					_index = "Move_Toy_Five";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.6f;
					break;
				case 147:
					_index = "Move_Duck";
					_image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
					_texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
					this._default_scale = 0.55f;
					break;
			}
			// A new icon starts without a pulse; _scale keeps its default of 0.
			isScale = false;
			_level_display_count = count;
			_target_count = count;
			// Slots 0 to 3 form a two-by-two grid: 0 top left, 1 top right, 2 bottom left, 3
			// bottom right. Landscape uses x 48 or 107 and y 220 or 265. Slot numbers outside 0 to
			// 3 leave position at Vector2.Zero.
			if (GamePlay.Instance.screenManager.screen_orientation == Shared.ScreenManager.Orientation.Landscape)
			{
				switch (_positionNo)
				{
					case 0:
						position = new Vector2(48, 220);
						break;
					case 1:
						position = new Vector2(107, 220);
						break;
					case 2:
						position = new Vector2(48, 265);
						break;
					case 3:
						position = new Vector2(107, 265);
						break;
				}
			}
			else
			{
				// Portrait places the same grid at x 55 or 120 and y 70 or 122.
				switch (_positionNo)
				{
					case 0:
						position = new Vector2(55, 70);
						break;
					case 1:
						position = new Vector2(120, 70);
						break;
					case 2:
						position = new Vector2(55, 122);
						break;
					case 3:
						position = new Vector2(120, 122);
						break;
				}
			}
		}

		/// <summary>
		/// Read-only access to the mapping key chosen in the constructor.
		/// </summary>
		public string Index
		{
			get { return _index; }
		}

		public int Level_display_count
		{
			get { return _level_display_count; }
			set { _level_display_count = value; }
		}

		/// <summary>
		/// Setting this changes only the stored code; the image, texture and scale chosen in the
		/// constructor stay as they were.
		/// </summary>
		public int Matrix_value
		{
			get { return matrix_value; }
			set { matrix_value = value; }
		}

		public int Target_count
		{
			get { return _target_count; }
			set { _target_count = value; }
		}

		/// <summary>
		/// Draws at the slot position with the base scale plus the pulse, for example 0.46 + 0.09 =
		/// 0.55 at the top of a pulse on a Move_Block icon; sprite source, angle and origin come
		/// from GamePlay._sprites.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(GamePlay.Instance._assets[_texture_index], position, GamePlay._sprites[_image_name]._source,
					Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale + _scale, SpriteEffects.None,
					0);
		}

		/// <summary>
		/// Same as the plain Draw but multiplies the pulsed scale by new_scale: with base 0.46, no
		/// pulse and new_scale 0.5, the icon draws at 0.23.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch, float new_scale)
		{
			spriteBatch.Draw(GamePlay.Instance._assets[_texture_index], position, GamePlay._sprites[_image_name]._source,
					Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, (_default_scale + _scale) * new_scale, SpriteEffects.None,
					0);
		}

		/// <summary>
		/// Ignores the slot and the pulse: draws at the given point shifted by (25, 25) at 1.2
		/// times the base scale, so 0.45 becomes 0.54.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			spriteBatch.Draw(GamePlay.Instance._assets[_texture_index], position + new Vector2(25, 25), GamePlay._sprites[_image_name]._source,
					Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale * 1.2f, SpriteEffects.None,
					0);
		}

		/// <summary>
		/// Like the previous overload, with the caller's factor in place of 1.2.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch, Vector2 position, float scaleOffSet)
		{
			spriteBatch.Draw(GamePlay.Instance._assets[_texture_index], position + new Vector2(25, 25), GamePlay._sprites[_image_name]._source,
					Color.White, GamePlay._sprites[_image_name].angle, GamePlay._sprites[_image_name].center, _default_scale * scaleOffSet, SpriteEffects.None,
					0);
		}


		/// <summary>
		/// Starts or restarts a pulse without resetting _scale, so a pulse triggered midway grows
		/// on from the current extra scale.
		/// </summary>
		public void Scale()
		{
			isScale = true;
			isUp = true;
		}

		/// <summary>
		/// Advances the pulse one step per call and does nothing when no pulse runs. Growing adds
		/// 0.03 until the next step would reach 0.09, then clamps to 0.09 and turns down. Shrinking
		/// subtracts 0.04, so 0.09 goes to 0.05, then 0.01, then clamps to 0 and ends the pulse.
		/// </summary>
		public void Update()
		{
			if (isScale)
			{
				if (isUp)
				{
					if (this._scale + 0.03f < 0.09f)
					{
						this._scale += 0.03f;
					}
					else
					{
						this._scale = 0.09f;
						isUp = false;
					}
				}
				else
				{
					if (this._scale - 0.04f > 0)
					{
						this._scale -= 0.04f;
					}
					else
					{
						this._scale = 0;
						isScale = false;
					}
				}
			}
		}
	}
}
