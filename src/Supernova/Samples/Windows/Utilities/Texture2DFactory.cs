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

            Color[] data = new Color[width * height];
            for (int indx = 0; indx < data.Length; indx++)
            {
                data[indx] = _color;
            }

            texture2D.SetData(data);

            return texture2D;
        }
    }
}
