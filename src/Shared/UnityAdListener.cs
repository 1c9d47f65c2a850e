/*
 * Handles Unity Ads callbacks only for the rewardedVideo zone: a completed video rewards the user
 * through ScreenManager with the source unity, and hiding the ad calls CloseVideo. The other
 * callbacks do nothing.
 */
using System;
using Com.Unity3d.Ads.Android;
using Android.Runtime;


namespace Shared
{
    public class UnityAdListener : Java.Lang.Object, IUnityAdsListener
    {
        public void OnFetchCompleted()
        {
        }

        public void OnFetchFailed()
        {
        }

        public void OnHide()
        {
            if (UnityAds.Zone =="rewardedVideo")
            ScreenManager._instance.CloseVideo();
        }

        public void OnShow()
        {
        }

        /// <summary>
        /// p0 and p1 are not read, so any completion in that zone grants the reward.
        /// </summary>
        public void OnVideoCompleted(string p0, bool p1)
        {
            if(UnityAds.Zone=="rewardedVideo")
            ScreenManager._instance.Reward_User("unity");
        }

        public void OnVideoStarted()
        {
        }
    }
}
