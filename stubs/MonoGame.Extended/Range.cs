// Stands in for MonoGame.Extended's Range<T> and Size2: a min/max pair (a single value converts to min = max) and a float size.
namespace MonoGame.Extended
{
    public struct Range<T>
    {
        public T Min, Max;
        public Range(T min, T max) { Min = min; Max = max; }
        public static implicit operator Range<T>(T value) => new Range<T>(value, value);
    }

    public struct Size2
    {
        public float Width, Height;
        public Size2(float width, float height) { Width = width; Height = height; }
    }
}
