// Stands in for the Spine runtime's MonoGame skeleton renderer; it keeps the transform it would
// draw with, and draws nothing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Spine
{
    public class SkeletonRenderer
    {
        public GraphicsDevice GraphicsDevice { get; }
        public Matrix World { get; set; } = Matrix.Identity;
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;

        public SkeletonRenderer(GraphicsDevice device) { GraphicsDevice = device; }
        public void Begin() { }
        public void Draw(Skeleton skeleton) { }
        public void End() { }
    }
}
