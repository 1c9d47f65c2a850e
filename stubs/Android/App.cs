// Stand-in for Android.App: Activity, Application, AlertDialog, the activity Result codes and
// the [Activity]/[Application] manifest attributes.
// - Activity: RunOnUiThread runs the action at once on the calling thread; SetContentView
//   (null allowed) and AddContentView keep the views and draw nothing; SetContentView also starts
//   the touches that the content view would hand to the game (TouchInput.cs); Window.DecorView keeps
//   its flags. The lifecycle methods are called by the stand-in host (Host.cs) through the
//   internal Perform* methods, as Android's own Activity.performCreate etc. do.
// - AlertDialog.Builder.Show writes the title and message to the console and presses no button.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        private readonly List<View> addedViews = new List<View>();
        private View contentView;
        private Window window;

        public Window Window
        {
            get { return window ?? (window = new Window(this)); }
        }

        public void SetContentView(View view)
        {
            contentView = view;
            TouchInput.Attach();
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            addedViews.Add(view);
        }

        public void RunOnUiThread(Action action)
        {
            action();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        internal void PerformStart()
        {
            OnStart();
        }

        internal void PerformResume()
        {
            OnResume();
        }
    }

    public class Application : Context
    {
        /// <summary>The application the host created; Context.ApplicationContext returns it.</summary>
        internal static Application Current;

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Current = this;
        }

        public virtual void OnCreate()
        {
        }
    }

    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        private AlertDialog()
        {
        }

        public class Builder : Java.Lang.Object
        {
            private string title;
            private string message;

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public AlertDialog Show()
            {
                Console.WriteLine("AlertDialog: " + title + ": " + message);
                return new AlertDialog();
            }
        }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
    }
}
