/*
 * Gives subclasses Rectangle and Vector2 helpers that fill one static instance of each type and
 * return it. Both types are structs, so each caller gets a copy that later calls do not change.
 */
using MonoGame.Extended;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Shared
{
    public class StaticThing
    {
        static private Rectangle rect = new Rectangle(0, 0, 0, 0); // !!! Да здравствует статика !!!
        static private Vector2 vect = new Vector2(0, 0);

        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }
    }
}
