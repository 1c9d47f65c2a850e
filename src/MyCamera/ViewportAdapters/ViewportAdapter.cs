using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Shows a virtual screen of fixed size, in which the game places everything, in one area of
    /// the window. The virtual screen fills that area exactly.
    /// </summary>
    public abstract class ViewportAdapter
    {
        #region Constructor
        protected ViewportAdapter(int virtualWidth, int virtualHeight)
        {
            VirtualWidth = virtualWidth;
            VirtualHeight = virtualHeight;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Width of the virtual screen, in virtual units.
        /// </summary>
        public int VirtualWidth { get; private set; }

        /// <summary>
        /// Height of the virtual screen, in virtual units.
        /// </summary>
        public int VirtualHeight { get; private set; }

        /// <summary>
        /// The area of the window, in window pixels, that shows the virtual screen.
        /// </summary>
        public abstract Viewport Viewport { get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Scales virtual units to pixels of the area: the virtual corner
        /// (VirtualWidth, VirtualHeight) goes to (Viewport.Width, Viewport.Height).
        /// </summary>
        public Matrix GetScaleMatrix()
        {
            Viewport area = Viewport;
            return Matrix.CreateScale((float)area.Width / VirtualWidth, (float)area.Height / VirtualHeight, 1f);
        }

        /// <summary>
        /// Turns a point in window pixels into pixels of the area, whose corner is its (0,0).
        /// </summary>
        public Vector2 WindowToViewport(Vector2 windowPoint)
        {
            Viewport area = Viewport;
            return new Vector2(windowPoint.X - area.X, windowPoint.Y - area.Y);
        }
        #endregion
    }
}
