/*
 * A tile for one theme that shows its thumbnail and a mark when it is the selected theme. Tapping
 * the tile passes its theme to DataHandler.ChangeTheme. Whenever a Theme is published, each tile
 * compares its theme's name with Settings.SelectedTheme and shows or hides the mark.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Edibles.Core.Handlers;
using Edibles.Core.Models;
using PubSub;
using TinyIoC;

namespace Edibles.Core.Views
{
    public class ThemeView : FrameLayout
    {
        Theme theme;
        ImageView isSelected;
        DataHandler data;

        public ThemeView(Theme theme, Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(theme);
        }

        public ThemeView(Theme theme, Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(theme);
        }

        void Initialize(Theme theme)
        {
            data = TinyIoCContainer.Current.Resolve<DataHandler>();
            this.theme = theme;

            // Zero width with weight 1 makes the tiles share the width of a horizontal
            // LinearLayout equally.
            LayoutParameters = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent) { Weight = 1 };

            var view = View.Inflate(Context, Resource.Layout.View_Theme, null);
            isSelected = view.FindViewById<ImageView>(Resource.Id.view_theme_is_selected);

            view.LayoutParameters = new FrameLayout.LayoutParams(FrameLayout.LayoutParams.WrapContent, FrameLayout.LayoutParams.WrapContent) { Gravity = GravityFlags.CenterHorizontal | GravityFlags.CenterVertical };

            view.Click += (se, ea) => data.ChangeTheme(this.theme);

            SetImage(view);

            PubSub.PubSubExtensions.Subscribe<Theme>(this, (obj) => {
                UpdateSelected();
            });

            UpdateSelected();
            AddView(view);
        }

        void SetImage(View parent)
        {
            var image = parent.FindViewById<ImageView>(Resource.Id.view_theme_thumb);
            image.SetImageResource(theme.Thumb);
        }

        void UpdateSelected()
        {
            // Compared by name, so any Theme with the selected name counts as selected; Gone also
            // removes the mark's space.
            isSelected.Visibility = theme.Name == data.Settings.SelectedTheme.Name ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
