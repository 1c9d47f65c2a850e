/*
 * Runs the game's ads and in-app purchases on Android, using Google Mobile Ads for a banner,
 * interstitial and rewarded video and Unity Ads as a second video source. CreateAd must run first
 * because it stores the activity and creates the rewarded video object that the other members use,
 * plus the interstitial when ads are on. Loading and showing are posted to the UI thread through
 * RunOnUiThread, with parameterless callbacks that read shared fields such as currentLevel. The
 * static is_enable_ads flag gates interstitial and banner work, and RemoveAds turns it off after a
 * qualifying purchase. PurchaseItemAsync connects to billing, restores or consumes any earlier
 * purchase, buys, and then grants rewards through AddPurchasedItems.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Com.Unity3d.Ads.Android;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;

namespace Shared
{
    public class AdManager
    {
        public string rewarded_videoID = "ca-app-pub-0000000000000000/0000000000";
        string appId = "ca-app-pub-0000000000000000~0000000000";
        string BannerID = "ca-app-pub-0000000000000000/0000000000";
        string fullScreenID = "ca-app-pub-0000000000000000/0000000000";
        string test_device_id = "YOUR_TEST_DEVICE_ID";
        string unity_id = "YOUR_UNITY_GAME_ID";

        /// <summary>
        /// Static flag that gates interstitial creation, loading and showing, banner visibility
        /// changes and RemoveAds; this class only ever sets it to false.
        /// </summary>
        internal static bool is_enable_ads;

        public enum AdPriority
        {
            Google,
            Unity
        }
        public Android.Widget.LinearLayout layoutBanner, layoutFacebookBanner;
        public string userAgent;
        /// <summary>
        /// Static choice of which network ShowRewardedVideo tries first; the other network is used
        /// as the fallback.
        /// </summary>
        public static AdPriority adPriority;
        public Android.Gms.Ads.InterstitialAd mInterstitialAd;
        public Android.Gms.Ads.Reward.IRewardedVideoAd reward;
        Activity1 activity;
        AdMobBannerlistener banner_listener;
        /// <summary>
        /// Set by ShowInterstitialAd just before ShowFullScreenAd is posted to the UI thread,
        /// because RunOnUiThread takes a parameterless action and cannot pass the level.
        /// </summary>
        int currentLevel;
        UnityAdListener listener;

        /// <summary>
        /// Must be called once, before any other member, since every later member dereferences
        /// activity, reward or mInterstitialAd.
        /// </summary>
        public void CreateAd(Activity1 _activity)
        {
            MobileAds.Initialize(_activity);
            activity = _activity;
            AdView bannerview = new AdView(_activity);
            bannerview.AdSize = AdSize.Banner;
            bannerview.AdUnitId = BannerID;
            bannerview.Visibility = ViewStates.Visible;
            banner_listener = new AdMobBannerlistener();
            bannerview.AdListener = banner_listener;
            var requestbanner = new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(test_device_id).Build();
            bannerview.LoadAd(requestbanner);
            layoutBanner = new LinearLayout(_activity);
            layoutBanner.SetHorizontalGravity(GravityFlags.Center);
            layoutBanner.SetVerticalGravity(GravityFlags.Bottom);
            layoutBanner.AddView(bannerview);
            // The wrapper layout fills the whole screen and its gravity places the banner at
            // bottom center; AddContentView puts it on top of the activity's existing content
            // instead of replacing it.
            LinearLayout.LayoutParams layoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            _activity.AddContentView(layoutBanner, layoutParam);
            layoutBanner.Visibility = ViewStates.Visible;

            // The interstitial is only created here, not loaded; LoadInterstitial requests it
            // later.
            if (AdManager.is_enable_ads)
            {
                mInterstitialAd = new InterstitialAd(_activity);
                mInterstitialAd.AdUnitId = fullScreenID;
            }

            reward = MobileAds.GetRewardedVideoAdInstance(_activity);
            // The activity receives the rewarded video callbacks, so Activity1 must implement the
            // Google rewarded video listener interface.
            reward.RewardedVideoAdListener = _activity;

            listener = new UnityAdListener();
            UnityAds.Init(_activity, unity_id, listener);
        }

        /// <summary>
        /// True if either network can play a video now, matching the two sources ShowRewardedVideo
        /// can fall back between.
        /// </summary>
        public bool Is_Any_Video_Ad_Available()
        {
            return reward.IsLoaded || UnityAds.CanShow();
        }

        public bool Is_Interstitial_Loaded()
        {
            return mInterstitialAd.IsLoaded;
        }

        public bool IsRewardLoaded()
        {
            return reward.IsLoaded;
        }

        public void LoadBanner()
        {
        }

        /// <summary>
        /// Posts LoadFullScreenAd to the UI thread, and does nothing while ads are disabled.
        /// </summary>
        public void LoadInterstitial()
        {
            if (AdManager.is_enable_ads)
            {
                activity.RunOnUiThread(LoadFullScreenAd);
            }
        }

        public void LoadRewardAd()
        {
            activity.RunOnUiThread(LoadVideoAd);
        }

        /// <summary>
        /// The level is stored before posting so that ShowFullScreenAd, which runs later, reads
        /// this level's value.
        /// </summary>
        public void ShowInterstitialAd(int level)
        {
            if (AdManager.is_enable_ads)
            {
                currentLevel = level;
                activity.RunOnUiThread(ShowFullScreenAd);
            }
        }

        /// <summary>
        /// Tries the preferred network first and falls back to the other. For example, with Google
        /// priority, no Google video loaded and Unity ready, the Unity rewarded zone plays.
        /// </summary>
        public void ShowRewardedVideo()
        {
            if (adPriority == AdPriority.Google)
            {
                if (reward.IsLoaded == true)
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Google_Rewarded");
                    activity.RunOnUiThread(ShowGoogleVideo);
                    return;
                }
                else if (UnityAds.CanShow() == true)
                {
                    Analytics.TrackEvent("Unity_Reward_Ads_Show");
                    UnityAds.SetZone("rewardedVideo");
                    UnityAds.Show();
                    return;
                }
                else
                {
                    // Neither network has a video ready, so ScreenManager.free_coins is reset to
                    // false.
                    ScreenManager.free_coins = false;
                }
                return;
            }

            #region UNITY FIRST
            // The Unity-first order mirrors the Google branch above with the two networks swapped,
            // and also ends by resetting free_coins when neither is ready.
            if (UnityAds.CanShow() == true)
            {
                Analytics.TrackEvent("Unity_Reward_Ads_Show");
                UnityAds.SetZone("rewardedVideo");
                UnityAds.Show();

            }
            else if (reward.IsLoaded == true)
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Google_Rewarded");
                activity.RunOnUiThread(ShowGoogleVideo);
            }
            else
            {
                ScreenManager.free_coins = false;
            }
            #endregion
        }

        /// <summary>
        /// Plays the Unity rewarded zone only if Unity is ready, with no Google fallback.
        /// </summary>
        public void ShowUnityVideo()
        {
            if (UnityAds.CanShow() == true)
            {
                Analytics.TrackEvent("Unity_Reward_Ads_Show");
                UnityAds.SetZone("rewardedVideo");
                UnityAds.Show();
            }
        }

        /// <summary>
        /// Only isBottomAd affects the banner. Invisible hides it but keeps its layout space, and
        /// nothing changes once ads are disabled.
        /// </summary>
        public void UpdateAds(bool isTopadd, bool isBottomAd)
        {
            if (AdManager.is_enable_ads)
            {
                if (isBottomAd)
                    layoutBanner.Visibility = ViewStates.Visible;
                else
                    layoutBanner.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Skips the request when an interstitial is already loaded, so repeated calls do not
        /// replace an ad that is ready.
        /// </summary>
        void LoadFullScreenAd()
        {
            if (mInterstitialAd.IsLoaded == false)
            {
                var requestInterstitial = new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(test_device_id).Build();
                mInterstitialAd.LoadAd(requestInterstitial);
            }
        }

        /// <summary>
        /// Like LoadFullScreenAd, this requests a new rewarded video only when none is loaded.
        /// </summary>
        private void LoadVideoAd()
        {
            if (reward.IsLoaded == false)
                reward.LoadAd(rewarded_videoID, new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(test_device_id).Build());
        }

        /// <summary>
        /// Uses currentLevel to choose an ad. Level 9 with an interstitial loaded and Unity ready
        /// plays a Unity video, level 6 shows the Google interstitial, and level 4 shows nothing.
        /// With no interstitial loaded, levels 3, 6 and 9 play Unity if it is ready. Level 0 counts
        /// as a multiple of both 3 and 9.
        /// </summary>
        void ShowFullScreenAd()
        {
            if (mInterstitialAd.IsLoaded)
            {
                if (currentLevel % 9 == 0 && UnityAds.CanShow())
                {
                    Analytics.TrackEvent("Unity_Skip_Ads_Show");
                    UnityAds.SetZone("video");
                    UnityAds.Show();
                }
                else if (currentLevel % 3 == 0)
                {
                    Analytics.TrackEvent("Google_Interstitial");
                    mInterstitialAd.Show();
                }
            }
            else
            {
                if (currentLevel % 3 == 0 && UnityAds.CanShow())
                {
                    Analytics.TrackEvent("Unity_Skip_Ads_Show");
                    UnityAds.SetZone("video");
                    UnityAds.Show();
                }
            }
        }

        private void ShowGoogleVideo()
        {
            reward.Show();
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it and errors reach the user only through
        /// the alert dialogs below.
        /// </summary>
        public async void PurchaseItemAsync(string productId)
        {
            try
            {
                // Stops with an alert if the billing connection fails; the finally block still
                // disconnects.
                if (!await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase))
                {
                    ScreenManager._instance.ShowAlertDialog("Error Occured", "Couldn't connect to billing, please check your internet connection and try again.");
                    return;
                }
                // A remove_ads product that the account already owns is restored instead of being
                // bought again, and the method returns before PurchaseAsync.
                if (productId == "remove_ads")
                {
                    var items = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
                    var purchases = items.ToList();
                    for (int i = 0; i < purchases.Count; i++)
                    {
                        if (purchases[i].ProductId == productId)
                        {
                            RemoveAds();
                            ScreenManager._instance.ShowAlertDialog("Already Purchased", "Your purchase has been restored.");
                            return;
                        }
                    }

                }
                else
                {
                    // For other products, an earlier purchase of the same id is consumed first so
                    // it can be bought again. Only the first match is consumed.
                    var items = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
                    var purchases = items.ToList();
                    for (int i = 0; i < purchases.Count; i++)
                    {
                        if (purchases[i].ProductId == productId)
                        {
                            await CrossInAppBilling.Current.ConsumePurchaseAsync(purchases[i].ProductId, purchases[i].PurchaseToken);
                            break;
                        }
                    }
                }

                // A null result is treated as not purchased. A non-null result grants the
                // product's benefits through AddPurchasedItems.
                var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase, "apppayload");

                //Possibility that a null came through.
                if (purchase == null)
                {
                    //did not purchase
                    ScreenManager._instance.ShowAlertDialog("Not Purchased", "Item has not been purchased, please try again.");
                }
                else
                {
                    var id = purchase.Id;
                    var token = purchase.PurchaseToken;
                    var state = purchase.State;
                    AddPurchasedItems(productId);
                    ScreenManager._instance.ShowAlertDialog("Purchase Successfull.", "Your purchase was successful.All benefits has been added to your account.Thank You");
                }
            }
            catch (Exception)
            {
                // Any exception from the billing calls ends with this generic alert instead of
                // propagating.
                ScreenManager._instance.ShowAlertDialog("Error Occured", "Something bad happened, Your purchase was unsuccessfull.");
            }
            finally
            {
                // Disconnects on every exit path, including the early returns above.
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }
        /// <summary>
        /// Maps a product id to its coin bonus and, for the bundle ids, also removes ads. An
        /// unknown id grants nothing. Each coin grant saves the new total through
        /// MainPage.storeLevelAndTotalScore.
        /// </summary>
        private void AddPurchasedItems(string productid)
        {
            switch (productid)
            {
                case "1000_coins":
                    MainPage.TotalCoins += 1000;
                    MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    break;
                case "2500_coins":
                    MainPage.TotalCoins += 2500;
                    MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    break;
                case "5500_coins_remove_ads":
                    MainPage.TotalCoins += 5500;
                    MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    RemoveAds();
                    break;
                case "12000_coins_remove_ads":
                    MainPage.TotalCoins += 12000;
                    MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    RemoveAds();
                    break;
                case "25000_coins_remove_ads":
                    MainPage.TotalCoins += 25000;
                    MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    RemoveAds();
                    break;
                case "60000_coins_remove_ads":
                    MainPage.TotalCoins += 60000;
                    MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    RemoveAds();
                    break;
                case "remove_ads":
                    RemoveAds();
                    break;
            }
        }
        /// <summary>
        /// Saves the change through the database helper, clears the static flag, drops the
        /// interstitial and empties the banner layout. Because of the guard, this runs only while
        /// ads are still enabled, so repeat purchases do not write it again.
        /// </summary>
        void RemoveAds()
        {
            if (AdManager.is_enable_ads)
            {
                DBHelper.DatabaseHelperClass databaseHelperClass = new DBHelper.DatabaseHelperClass();
                databaseHelperClass.UpdatePowerInfo(5, 1, "" + 1, "");
                AdManager.is_enable_ads = false;
                mInterstitialAd = null;
                layoutBanner.RemoveAllViews();
            }
        }
    }
}
