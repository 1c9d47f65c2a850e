// Stand-in for Android.Widget.LinearLayout: keeps its gravity and children, draws nothing.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        private GravityFlags horizontalGravity;
        private GravityFlags verticalGravity;

        public LinearLayout(Context context) : base(context)
        {
        }

        public void SetHorizontalGravity(GravityFlags horizontalGravity)
        {
            this.horizontalGravity = horizontalGravity;
        }

        public void SetVerticalGravity(GravityFlags verticalGravity)
        {
            this.verticalGravity = verticalGravity;
        }

        /// <summary>
        /// Android's LinearLayout.LayoutParams also carries weight and gravity; this stub keeps
        /// only width and height.
        /// </summary>
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
