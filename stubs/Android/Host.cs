// Stand-in for the Android host: the program's entry point. It does what Android does when the
// launcher icon is tapped, and no more. Android reads the manifest, which the [Application] and
// [Activity(MainLauncher = true)] attributes produce, so this host finds the same two classes by
// those attributes (MainApplication and Shared.Activity1): it creates the Application with its
// (IntPtr, JniHandleOwnership) constructor and calls OnCreate, then creates the launcher activity
// and calls OnCreate(null), OnStart and OnResume.
// Activity1.OnCreate runs the game; on DesktopGL Game.Run blocks until the window closes, so
// OnStart and OnResume run after that.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Android.App
{
    internal static class Host
    {
        private static int Main()
        {
            Type[] types = typeof(Host).Assembly.GetTypes();
            Type applicationType = types.FirstOrDefault(t =>
                typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            Type activityType = types.FirstOrDefault(t =>
                typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            if (activityType == null)
            {
                Console.Error.WriteLine("No [Activity(MainLauncher = true)] class in the program.");
                return 1;
            }

            if (applicationType != null)
            {
                var application = (Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                application.OnCreate();
            }

            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            return 0;
        }
    }
}
