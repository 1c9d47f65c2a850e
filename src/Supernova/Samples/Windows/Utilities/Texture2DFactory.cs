/*
 * Creates a solid-colour texture of the given size with no mipmaps, filling every pixel with one
 * colour; a 4×2 request fills eight entries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Supernova.Samples.Windows.Utilities
{
    public static class Texture2DFactory
    {
        public static Texture2D New(GraphicsDevice graphicsDevice, int width, int height, Color _color)
        {
            Texture2D texture2D = new Texture2D(graphicsDevice, width, height, false, SurfaceFormat.Color);

            Color[] pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = _color;
            }

            texture2D.SetData(pixels);

            return texture2D;
        }
    }
}
