/*
 * Turns an atlas frame rectangle into the source rectangle, origin and base angle used to draw it.
 * Frames stored rotated in the atlas get width and height swapped and an angle of -90°, so drawing
 * turns them back upright; the centre is computed after the swap.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteReader
{
	class SpriteFrame : Shared.StaticThing
	{
		public Rectangle _source;
		public float angle;
		public Vector2 center;

		public SpriteFrame(Rectangle _rect, bool isRotated, bool rotateRectangle = false)
		{
			_source = _rect;
			int _width = _source.Width;
			int _height = _source.Height;
			if (isRotated)
			{
				_source.Width = _height;
				_source.Height = _width;
				angle = MathHelper.ToRadians(-90);
			}
			else
				angle = 0;

			center = new Vector2(_source.Width / 2f, _source.Height / 2f);
		}

		public SpriteFrame(string _rect, bool isRotated, bool rotateRectangle = false, bool do_half_parameters = false)
		{
			// Text such as "{{2,4},{30,40}}" becomes Rectangle(2, 4, 30, 40).
			_source = ReadRectangle(_rect);
			int _width;
			int  _height;
			if (do_half_parameters) {
				// Halves every field with integer division, so (5,7,31,41) becomes (2,3,15,20).
				_source = new Rectangle (_source.X / 2, _source.Y / 2, _source.Width / 2, _source.Height / 2);
				_width = _source.Width;
				_height = _source.Height;
				// Rotated example: a 15×20 rect becomes 20×15 with centre (10, 7.5).
				if (isRotated) {
					_source.Width = _height;
					_source.Height = _width;
					angle = MathHelper.ToRadians (-90);
				} else
					angle = 0;

				center = new Vector2 (_source.Width / 2f, _source.Height / 2f);
			} else {
				_width = _source.Width;
				_height = _source.Height;
				if (isRotated)
				{
					_source.Width = _height;
					_source.Height = _width;
					angle = MathHelper.ToRadians(-90);
				}
				else
					angle = 0;

				center = new Vector2(_source.Width / 2f, _source.Height / 2f);
			}
		}

		/// <summary>
		/// Reads the string and turn them into the rectangle
		/// </summary>
		/// <returns>The rectangle.</returns>
		/// <param name="_rect">The string rectangle as input.</param>
		Rectangle ReadRectangle(string _rect)
		{
			_rect = _rect.Replace("{", "").Replace("}", "");
			string[] _array = _rect.Split(',');

			// Needs at least four comma-separated integers; otherwise Convert or the array index
			// throws.
			return new Rectangle(Convert.ToInt32(_array[0]), Convert.ToInt32(_array[1]), Convert.ToInt32(_array[2]), Convert.ToInt32(_array[3]));                                    
		}
	}
}
