using System;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Fits the virtual screen into the back buffer as large as it goes without changing its
    /// shape, centred, with black bars on the two sides that are left over. The area is worked out
    /// again from the back buffer each time it is asked for, so a new window size takes effect at
    /// once.
    /// </summary>
    public class BoxingViewportAdapter : ViewportAdapter
    {
        #region Declaration
        private readonly GraphicsDevice graphicsDevice;
        #endregion

        #region Constructor
        public BoxingViewportAdapter(GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight)
            : base(virtualWidth, virtualHeight)
        {
            this.graphicsDevice = graphicsDevice;
        }
        #endregion

        #region Properties
        public override Viewport Viewport
        {
            get
            {
                PresentationParameters backBuffer = graphicsDevice.PresentationParameters;
                return Fit(backBuffer.BackBufferWidth, backBuffer.BackBufferHeight, VirtualWidth, VirtualHeight);
            }
        }

        /// <summary>
        /// Where the bars are at the present back buffer size.
        /// </summary>
        public BoxingMode BoxingMode
        {
            get
            {
                PresentationParameters backBuffer = graphicsDevice.PresentationParameters;
                return ModeOf(Viewport, backBuffer.BackBufferWidth, backBuffer.BackBufferHeight);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Makes the boxed area the device's viewport, so that drawing is clipped to it and the
        /// bars stay as they were cleared.
        /// </summary>
        public void Reset()
        {
            graphicsDevice.Viewport = Viewport;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// The largest area of the virtual screen's shape that fits a window of the given size,
        /// centred in it. Both bars on a side are the same whole number of pixels, so the window
        /// centre is the area's centre; the area's width and height are then at most one pixel off
        /// the exact scale. A 960x1600 window takes 480x800 whole; a 1024x768 window gets
        /// (282, 0, 460, 768) with bars left and right.
        /// </summary>
        internal static Viewport Fit(int windowWidth, int windowHeight, int virtualWidth, int virtualHeight)
        {
            // A minimised window can report no size; the virtual size is used until it has one.
            if (windowWidth <= 0 || windowHeight <= 0)
                return new Viewport(0, 0, virtualWidth, virtualHeight);

            float scale = Math.Min((float)windowWidth / virtualWidth, (float)windowHeight / virtualHeight);
            int sideBar = (int)Math.Round((windowWidth - virtualWidth * scale) / 2f);
            int topBar = (int)Math.Round((windowHeight - virtualHeight * scale) / 2f);
            return new Viewport(sideBar, topBar, windowWidth - 2 * sideBar, windowHeight - 2 * topBar);
        }

        internal static BoxingMode ModeOf(Viewport area, int windowWidth, int windowHeight)
        {
            if (area.Width < windowWidth)
                return BoxingMode.Pillarbox;
            if (area.Height < windowHeight)
                return BoxingMode.Letterbox;
            return BoxingMode.None;
        }
        #endregion
    }
}
