// Stand-in for Android.Views: View, ViewGroup, Window and the view flags. Views keep the
// values set on them (visibility, system UI flags, children) and draw nothing; the game
// draws through MonoGame's own window.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public ViewStates Visibility { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public abstract class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }

    /// <summary>An activity's window; DecorView holds its system UI flags.</summary>
    public sealed class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new View(context);
        }

        public View DecorView { get; }
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [System.Flags]
    public enum GravityFlags
    {
        Center = 17,
        Bottom = 80
    }

    [System.Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        ImmersiveSticky = 4096
    }

    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1
    }
}
