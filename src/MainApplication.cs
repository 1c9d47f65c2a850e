/*
 * Android application class that, when the process starts, passes itself to the CurrentActivity
 * plugin so the plugin can track the foreground activity.
 */
using System;
using Android.App;
using Android.Runtime;
using Plugin.CurrentActivity;

[Application(Debuggable = false)]
public class MainApplication : Application
{
    public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }

    public override void OnCreate()
    {
        base.OnCreate();
        CrossCurrentActivity.Current.Init(this);
    }
}
