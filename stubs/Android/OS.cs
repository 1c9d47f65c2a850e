// Stand-in for Android.OS.Bundle, the saved-state bag passed to Activity.OnCreate.
// It holds nothing; the host passes null as Android does on a first launch.
namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }
}
