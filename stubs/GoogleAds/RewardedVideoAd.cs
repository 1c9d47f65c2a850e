// Stand-in for Google Mobile Ads rewarded video (Android.Gms.Ads.Reward). The ad is loaded
// after LoadAd (and tells its listener OnRewardedVideoAdLoaded). Show, on a loaded ad, plays
// no video: it uses the ad up (IsLoaded false) and then calls the listener's
// OnRewardedVideoAdOpened, OnRewarded(item) and OnRewardedVideoAdClosed in that order, as a
// video watched to the end does, so the game's own reward path runs. A listener that loads a
// new ad when the video closes therefore gets a loaded ad again. Show on an ad that is not
// loaded does nothing.
namespace Android.Gms.Ads.Reward
{
    public interface IRewardedVideoAd
    {
        bool IsLoaded { get; }

        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        void LoadAd(string adUnitId, AdRequest request);

        void Show();
    }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);

        void OnRewardedVideoAdClosed();

        void OnRewardedVideoAdFailedToLoad(int errorCode);

        void OnRewardedVideoAdLeftApplication();

        void OnRewardedVideoAdLoaded();

        void OnRewardedVideoAdOpened();

        void OnRewardedVideoStarted();
    }

    public interface IRewardItem
    {
        int Amount { get; }

        string Type { get; }
    }

    internal sealed class RewardItem : IRewardItem
    {
        public int Amount
        {
            get { return 1; }
        }

        public string Type
        {
            get { return "reward"; }
        }
    }

    internal sealed class RewardedVideoAd : IRewardedVideoAd
    {
        public bool IsLoaded { get; private set; }

        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        public void LoadAd(string adUnitId, AdRequest request)
        {
            IsLoaded = true;
            RewardedVideoAdListener?.OnRewardedVideoAdLoaded();
        }

        public void Show()
        {
            if (!IsLoaded)
            {
                return;
            }
            IsLoaded = false;
            var listener = RewardedVideoAdListener;
            if (listener == null)
            {
                return;
            }
            listener.OnRewardedVideoAdOpened();
            listener.OnRewarded(new RewardItem());
            listener.OnRewardedVideoAdClosed();
        }
    }
}
