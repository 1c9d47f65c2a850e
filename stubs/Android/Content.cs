// Stand-in for Android.Content: Context (assets, application context, package name,
// package manager, StartActivity), Intent and the dialog interfaces.
// Context.Assets reads through MonoGame's TitleContainer, which on DesktopGL reads the files
// beside the program as Android's asset store would. StartActivity starts nothing: it writes
// the intent's action and URI to the console.
using System;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        /// <summary>The package name the stand-in reports (there is no manifest here).</summary>
        internal const string StandInPackageName = "com.example.tile_blast";

        private static readonly AssetManager assets = new AssetManager();
        private static readonly PackageManager packageManager = new PackageManager();

        public AssetManager Assets
        {
            get { return assets; }
        }

        /// <summary>The Application once the host has created it, otherwise this context.</summary>
        public Context ApplicationContext
        {
            get { return (Context)Android.App.Application.Current ?? this; }
        }

        public string PackageName
        {
            get { return StandInPackageName; }
        }

        public PackageManager PackageManager
        {
            get { return packageManager; }
        }

        public void StartActivity(Intent intent)
        {
            Console.WriteLine("StartActivity: " + intent.Action + " " + intent.Data);
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; }
    }

    public interface IDialogInterface
    {
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    /// <summary>Arguments of an AlertDialog button handler.</summary>
    public class DialogClickEventArgs : EventArgs
    {
    }
}
