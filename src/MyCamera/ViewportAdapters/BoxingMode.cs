using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    public enum BoxingMode
    {
        /// <summary>
        /// No black borders. Content might be cut off.
        /// </summary>
        None,
        /// <summary>
        /// Black borders on top and bottom of the screen.
        /// </summary>
        Letterbox,
        /// <summary>
        /// Black borders on left and right side of the screen.
        /// </summary>
        Pillarbox,
    }
}
