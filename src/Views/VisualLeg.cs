/*
 * A line segment whose height is given in density-independent units. Initialize inflates the
 * layout and sets the line's height to length times the screen density, centered; for example a
 * length of 40 on a 2.0-density screen gives 80 pixels.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Edibles.Core.Views
{
    public class VisualLeg : FrameLayout
    {
        public VisualLeg(int length, Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
            Initialize(length);
        }

        public VisualLeg(int length, Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(length);
        }

        void Initialize(int length)
        {
            var view = View.Inflate(Context, Resource.Layout.View_VisualLeg, null);
            var line = view.FindViewById(Resource.Id.view_visual_leg_line);
            var @params = new LinearLayout.LayoutParams(line.LayoutParameters) { Gravity = GravityFlags.Center, Height = (int)(length * Resources.DisplayMetrics.Density) };
            line.LayoutParameters = @params;

            AddView(view);
        }
    }
}
