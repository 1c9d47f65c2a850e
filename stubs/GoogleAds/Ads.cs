// Stand-in for Google Mobile Ads (Android.Gms.Ads): MobileAds, AdRequest and its Builder,
// AdSize, AdListener, the banner AdView and InterstitialAd. Nothing is fetched or drawn.
// - AdView.LoadAd tells its AdListener the banner loaded (OnAdLoaded).
// - InterstitialAd is loaded after LoadAd; Show shows nothing and uses the ad up (IsLoaded is
//   false again, as after a real interstitial), so the next LoadAd loads another.
// - MobileAds.GetRewardedVideoAdInstance gives the rewarded-video ad of RewardedVideoAd.cs.
using Android.Content;
using Android.Gms.Ads.Reward;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context)
        {
        }

        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context)
        {
            return new RewardedVideoAd();
        }
    }

    public sealed class AdRequest : Java.Lang.Object
    {
        private AdRequest()
        {
        }

        public sealed class Builder : Java.Lang.Object
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdLoaded()
        {
        }
    }

    public class AdView : ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest request)
        {
            AdListener?.OnAdLoaded();
        }
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
        }

        public void Show()
        {
            IsLoaded = false;
        }
    }
}
