using Microsoft.Xna.Framework;
using MyCamera.ViewportAdapters;

namespace MyCamera
{
    /// <summary>
    /// A 2D camera over a viewport adapter. Its view matrix takes virtual coordinates to pixels of
    /// the adapter's area (SpriteBatch draws relative to the device viewport, which the adapter
    /// sets to that area), and WindowToVirtual undoes the same steps for a point in window
    /// pixels, such as a tap.
    /// </summary>
    public class Camera2D : IMovable
    {
        #region Declaration
        private readonly ViewportAdapter viewportAdapter;
        #endregion

        #region Constructor
        public Camera2D(ViewportAdapter viewportAdapter)
        {
            this.viewportAdapter = viewportAdapter;
            Position = Vector2.Zero;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The virtual point shown at the top-left corner of the area, for a layer that follows the
        /// camera fully. It stays at (0,0) in this game.
        /// </summary>
        public Vector2 Position { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Virtual coordinates to pixels of the adapter's area. parallax says how much a layer
        /// follows the camera's Position on each axis: (0,0) keeps it fixed to the screen, as every
        /// layer of this game is drawn; (1,1) moves it by the whole Position.
        /// </summary>
        public Matrix GetViewMatrix(Vector2 parallax)
        {
            return Matrix.CreateTranslation(-Position.X * parallax.X, -Position.Y * parallax.Y, 0f)
                * viewportAdapter.GetScaleMatrix();
        }

        /// <summary>
        /// A point in window pixels to the virtual coordinates of a layer drawn with
        /// GetViewMatrix(parallax). A point in a bar lands outside 0..VirtualWidth or
        /// 0..VirtualHeight.
        /// </summary>
        public Vector2 WindowToVirtual(Vector2 windowPoint, Vector2 parallax)
        {
            return Vector2.Transform(viewportAdapter.WindowToViewport(windowPoint), Matrix.Invert(GetViewMatrix(parallax)));
        }
        #endregion
    }
}
