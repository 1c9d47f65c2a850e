// Stand-in for Plugin.CurrentActivity: CrossCurrentActivity.Current.Init(Application) keeps the
// application it is given; nothing else here tracks activities.
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        void Init(Application application);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    internal sealed class CurrentActivityImplementation : ICurrentActivity
    {
        private Application application;

        public void Init(Application application)
        {
            this.application = application;
        }
    }
}
