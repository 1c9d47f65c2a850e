using Microsoft.Xna.Framework;

namespace MyCamera
{
    public interface IEquatableByRef<T>
    {
        bool Equals(ref T other);
    }

    public interface IMovable
    {
        /// <summary>
        /// Current position.
        /// </summary>
        Vector2 Position { get; set; }
    }

    public interface IRotatable
    {
        /// <summary>
        /// Current rotation in radians
        /// </summary>
        float Rotation { get; set; }
    }
}
