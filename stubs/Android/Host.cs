// Stand-in for the Android host: the program's entry point. It does what Android does when the
// launcher icon is tapped, and no more: it creates the Application named in the manifest
// (MainApplication) and calls OnCreate, then creates the launcher activity (Shared.Activity1)
// and calls OnCreate(null), OnStart and OnResume.
// Activity1.OnCreate runs the game; on DesktopGL Game.Run blocks until the window closes, so
// OnStart and OnResume run after that.
using System;
using Android.Runtime;

namespace Android.App
{
    internal static class Host
    {
        private static void Main()
        {
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            Activity activity = new Shared.Activity1();
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
        }
    }
}
