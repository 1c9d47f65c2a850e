/*
 * Hooks AdMob banner ad events, with overrides for close, load failure and load that each only
 * call the base AdListener and add no behaviour.
 */
using Android.Gms.Ads;
using Android.Views;

namespace Shared
{
    public class AdMobBannerlistener : AdListener
    {
        public override void OnAdClosed()
        {
            base.OnAdClosed();
        }
        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
        }
        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
        }
    }
}
