/*
 * A view whose height is forced to equal its width. OnMeasure lets the base class measure first
 * and then sets the height to the measured width, so a view laid out 200 pixels wide becomes 200
 * by 200 whatever the height constraint.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Edibles.Core.Views
{
    public class SquareView : View
    {
        public SquareView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public SquareView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }
        
        void Initialize()
        {
            
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(MeasuredWidth, MeasuredWidth);
        }

    }
}
