/*
 * Shows the available themes as a grid, three per row, each as a ThemeView. While the screen is
 * open, a subscription to published Theme objects recolors the action bar with the theme's accent
 * color. On Back it returns a result whose ThemeChanged extra tells the caller whether the
 * selected theme's name differs from the one held when the screen opened.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using PubSub;
using Edibles.Core.Models;
using Edibles.Core.Views;

namespace Edibles.Core.Activities
{
	[Android.App.Activity (Label = "Background", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]			
	public class ThemesActivity : BaseActivity
	{
		private const int themesPerRow = 3;

		private Theme initialTheme;
		
		public override void OnBackPressed ()
		{
			var intent = new Intent ();

			// Compares by Name, so reselecting the starting theme reports no change.
			intent.PutExtra ("ThemeChanged", this.initialTheme.Name != this.data.Settings.SelectedTheme.Name);

			SetResult (Result.Ok, intent);

			base.OnBackPressed();
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			return true;
		}

		protected override void OnCreate (Bundle bundle)
		{
			titleResourceId = Resource.String.title_themes;

			base.OnCreate(bundle);

			SetContentView (Resource.Layout.Activities_Themes);

			this.initialTheme = this.data.Settings.SelectedTheme;

			// Unsubscribing first means this screen holds only one Theme handler, even if OnCreate
			// runs again.
			this.Unsubscribe<Theme> ();
			this.Subscribe<Theme> ((Theme a) => {
				ActionBar.SetBackgroundDrawable(new ColorDrawable(a.AccentColor));
				ActionBar.SetDisplayShowTitleEnabled(false);
				ActionBar.SetDisplayShowTitleEnabled(true);
			});
			
			LinearLayout container = base.FindViewById<LinearLayout> (Resource.Id.activities_themes_container);
			
			// Ceiling division: 7 themes give 2 full rows plus 1, so 3 rows; 6 themes give exactly
			// 2.
			int rows = this.data.Themes.Count / themesPerRow + (this.data.Themes.Count % themesPerRow == 0 ? 0 : 1);
			for (int i = 0; i < rows; i++) {
				LinearLayout layoutRow = new LinearLayout (this);
				// WeightSum stays at themesPerRow however many themes the row actually holds.
				layoutRow.WeightSum = themesPerRow;
				ViewGroup.MarginLayoutParams layoutParams = new ViewGroup.MarginLayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
				layoutRow.LayoutParameters = layoutParams;
				// A 12 dp bottom gap converted to pixels: density 2.0 gives 24 px.
				layoutRow.SetPadding (0, 0, 0, (int)(this.Resources.DisplayMetrics.Density * 12f));
				// Slices the themes for row i; the last row takes the remainder, e.g. one theme
				// when there are 7.
				IEnumerable<Theme> themes = this.data.Themes.Skip (i  * themesPerRow).Take (themesPerRow);
				foreach (Theme theme in themes) {
					layoutRow.AddView (new ThemeView (theme, this, null));
				}
				container.AddView (layoutRow);
			}
		}
	}
}
