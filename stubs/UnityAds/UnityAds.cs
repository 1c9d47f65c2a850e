// Stand-in for the Unity Ads Android binding (Com.Unity3d.Ads.Android). No Unity video is ever
// available: CanShow is false and Show shows nothing. SetZone keeps the zone in Zone.
namespace Com.Unity3d.Ads.Android
{
    public interface IUnityAdsListener
    {
        void OnFetchCompleted();

        void OnFetchFailed();

        void OnHide();

        void OnShow();

        void OnVideoCompleted(string p0, bool p1);

        void OnVideoStarted();
    }

    public static class UnityAds
    {
        public static string Zone { get; private set; }

        public static void Init(global::Android.App.Activity activity, string gameId, IUnityAdsListener listener)
        {
        }

        public static bool CanShow()
        {
            return false;
        }

        public static void SetZone(string zoneId)
        {
            Zone = zoneId;
        }

        public static void Show()
        {
        }
    }
}
