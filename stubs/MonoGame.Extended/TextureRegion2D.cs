// Stands in for MonoGame.Extended.TextureAtlases.TextureRegion2D: a texture and the rectangle of it to draw.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGame.Extended.TextureAtlases
{
    public class TextureRegion2D
    {
        internal readonly Texture2D Texture;
        internal readonly Rectangle Bounds;
        public TextureRegion2D(Texture2D texture) : this(texture, new Rectangle(0, 0, texture.Width, texture.Height)) { }
        public TextureRegion2D(Texture2D texture, Rectangle bounds) { Texture = texture; Bounds = bounds; }
    }
}
