/*
 * Wraps a single Vector2 location that other classes tween; the integer constructors set both
 * axes, and the default is the origin.
 */
using Microsoft.Xna.Framework;

namespace TweenAccesors
{
	public class Vector
	{
		Vector2 location;

		public Vector2 Location { get => location; set => location = value; }

		public Vector() 
		{
			this.Location = new Vector2(0, 0);
		}
		public Vector(int both)
		{
			this.Location = new Vector2(both, both);
		}

		public Vector(int x, int y)
		{
			this.Location = new Vector2(x, y);
		}

	}
}
