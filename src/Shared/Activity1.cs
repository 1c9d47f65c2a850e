/*
 * Sets up local save storage, builds and runs the game, starts analytics and keeps the window in
 * immersive full screen. Full-screen flags are reapplied on start, on resume and when a dialog is
 * cancelled. Rewarded video callbacks are passed to the shared ScreenManager instance, and
 * activity results go to the billing plugin.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared;
using DBHelper;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Android.Content.Res;
using Android.Net;
using Android.Gms.Ads.Reward;
using Android.Gms.Ads;



namespace Shared
{
    [Activity(Label = "Toy Toon Mania",
        MainLauncher = true,
             Icon = "@drawable/icon",
             Theme = "@style/Theme.Splash",
             AlwaysRetainTaskState = true,
             LaunchMode = LaunchMode.SingleInstance,
             ScreenOrientation = ScreenOrientation.Portrait,
    ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity, IDialogInterfaceOnCancelListener, IRewardedVideoAdListener
    {
        /// <summary>
        /// Static handle to the activity for code outside it. It is set only by the first OnCreate
        /// and never cleared here.
        /// </summary>
        internal static Activity1 _instance;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if( _instance == null)
            {
                _instance = this;
            }
            // The database is created before the game object is built.
            var databaseHelper = new DatabaseHelperClass();
            databaseHelper.CreateDatabase();
            var game = new Start();
            // The game exposes its rendering view through its services, and that view becomes the
            // content view before Run starts the loop.
            SetContentView((View)game.Services.GetService(typeof(View)));
            game.Run();
            Microsoft.AppCenter.AppCenter.Start("YOUR_APPCENTER_APP_SECRET",typeof(Microsoft.AppCenter.Analytics.Analytics));
            Do_full_screen();
        }

        public void Do_full_screen()
        {
            // Existing flags are read and kept, and the four hide flags are ORed on top.
            // ImmersiveSticky lets a swipe show the bars briefly before they hide again.
            int flags = (int)Window.DecorView.SystemUiVisibility;
            flags |= (int)SystemUiFlags.LowProfile;
            flags |= (int)SystemUiFlags.Fullscreen;
            flags |= (int)SystemUiFlags.HideNavigation;
            flags |= (int)SystemUiFlags.ImmersiveSticky;
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)flags;
        }
        protected override void OnResume()
        {
            Do_full_screen();
            base.OnResume();
        }

        protected override void OnStart()
        {
            Do_full_screen();
            base.OnStart();
        }

        public void OnCancel(IDialogInterface dialog)
        {
            Do_full_screen();
        }

        public void OnRewarded(IRewardItem reward)
        {
            // Credits the reward through the screen manager with the source tag "google". The
            // reward item's type and amount are ignored.
            ScreenManager._instance.Reward_User("google");
        }

        public void OnRewardedVideoAdClosed()
        {
            ScreenManager._instance.CloseVideo();
        }

        /// <summary>
        /// The remaining ad callbacks only satisfy the listener interface.
        /// </summary>
        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
        }

        public void OnRewardedVideoAdLeftApplication()
        {
        }

        public void OnRewardedVideoAdLoaded()
        {
        }

        public void OnRewardedVideoAdOpened()
        {
        }

        public void OnRewardedVideoStarted()
        {
        }
        public void OnCancel()
        {
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The base handler runs first, then the unchanged result is passed to the billing
            // plugin.
            base.OnActivityResult(requestCode, resultCode, data);
            Plugin.InAppBilling.InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }
    }
}
