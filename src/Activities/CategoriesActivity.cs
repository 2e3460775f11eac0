/*
 * Lets the user browse products under one of three categories, Food, Beverages and Extras, shown
 * as a three-segment tab bar. OnCreate binds the tabs and list views, then opens the category from
 * the "category" intent extra, or Food when the extra is absent. ChangeCategory is the single
 * entry point: it ignores a repeat of the current category, rebuilds the sub-category list from
 * data.Products filtered by category and configured country, and repaints all three tabs. The menu
 * moves on to ProductListActivity or resets products through DataHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Edibles.Core.Models;
using Edibles.Core.Views;

namespace Edibles.Core.Activities
{
	[Activity (Label = "Categories",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class CategoriesActivity : BaseActivity
	{
		/// <summary>
		/// Null until the first ChangeCategory, so the first call always passes its guard.
		/// </summary>
		string category;

		Color accentColor;
		TextView beverages;
		TextView food;
		TextView extras;
		LinearLayout listContainer;
		ScrollView scroll;

		/// <summary>
		/// Returns true without calling the base, so this menu replaces menu_standard from
		/// BaseActivity.
		/// </summary>
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.menu_categories, menu);
			return true;
		}

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_next)
				StartActivity (typeof(ProductListActivity));
			else if (item.ItemId == Resource.Id.action_reset)
				data.ResetProducts ();
			// The base call still runs after either action, so the home button keeps working.
			return base.OnMenuItemSelected (featureId, item);	
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			// Set before base.OnCreate because the base reads it there.
			titleResourceId = Resource.String.title_categories;
			
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Activities_Categories);

			// Cached once; the tab painting below uses this value rather than reading settings
			// again.
			accentColor = data.Settings.SelectedTheme.AccentColor;

			food = FindViewById<TextView> (Resource.Id.activities_categories_tabs_food);
			beverages = FindViewById<TextView> (Resource.Id.activities_categories_tabs_beverages);
			extras = FindViewById<TextView> (Resource.Id.activities_categories_tabs_extras);
			listContainer = FindViewById<LinearLayout> (Resource.Id.activities_categories_products_container);
			scroll = FindViewById<ScrollView> (Resource.Id.activities_categories_scroll);

			food.Click += delegate {
				ChangeCategory ("Food");
			};
			beverages.Click += delegate {
				ChangeCategory ("Beverages");	
			};
			extras.Click += delegate {
				ChangeCategory ("Extras");	
			};

			// A missing extra falls back to Food.
			ChangeCategory (Intent.GetStringExtra ("category") ?? "Food");
		}

		void ChangeCategory (string category)
		{
			// Tapping the tab already selected does nothing, which avoids rebuilding the list.
			if (this.category == category)	
				return;

			this.category = category;

			ChangeProducts ();

			SetTabColors ();
		}

		void ChangeProducts ()
		{
			
			// Products are matched on category and on the country's ToString form; Distinct
			// collapses SubCategory values that compare equal, giving one row per sub-category
			// rather than one per product.
			IList<SubCategory> sub = data.Products.Where (a => a.SubCategory.Category == category && a.SubCategory.Country == data.Settings.Country.ToString ()).Select (a => a.SubCategory).Distinct ().ToList ();

			// Old SubCategoryView children are disposed before removal; separators are plain Views
			// and are skipped.
			for (int i=0; i<listContainer.ChildCount; i++) {
				var s = listContainer.GetChildAt (i) as SubCategoryView;
				if (s != null) {
					s.Dispose ();
				}
			}
			listContainer.RemoveAllViews ();

			// Returns to the top so the new list starts at its first entry.
			scroll.FullScroll (FocusSearchDirection.Up);
			
			Color bg = Color.ParseColor ("#33333333");
			foreach (var a in sub) {
				var subView = new SubCategoryView (a, this, null);

				// A separator goes before every entry but the first: three sub-categories give
				// view, separator, view, separator, view.
				if (listContainer.ChildCount > 0) {
					// One density unit tall with 12-unit margins, scaled by display density: at
					// density 2.0 it is 2px high with 24px above and below.
					View sep = new View (this) {
						LayoutParameters = new ViewGroup.MarginLayoutParams (ViewGroup.LayoutParams.MatchParent, (int)Resources.DisplayMetrics.Density) {
							BottomMargin = (int)(12 * Resources.DisplayMetrics.Density),
							TopMargin = (int)(12 * Resources.DisplayMetrics.Density)
						}
					};

					sep.SetBackgroundColor (bg);

					listContainer.AddView (sep);
				}

				listContainer.AddView (subView);
			}
		}

		/// <summary>
		/// The frame is drawn first, then each tab is painted for the current category.
		/// </summary>
		void SetTabColors ()
		{
			SetBG ();
			SetFood ();
			SetBeverages ();
			SetExtras ();
		}

		void SetBG ()
		{
			var back = new GradientDrawable ();
			back.SetColor ((int)Color.White);
			// Outer frame: white fill, 12px corners and a 2px accent stroke.
			back.SetCornerRadius (12f);
			back.SetStroke (2, accentColor);
			FindViewById (Resource.Id.activities_categories_tabs).SetBackgroundDrawable (back);
		}

		void SetFood ()
		{
			
			if (category == "Food") {
				var selectedLeft = new GradientDrawable ();
				selectedLeft.SetColor ((int)accentColor);
				// Radii come in pairs from top-left clockwise, so only the left corners are
				// rounded to fit the frame's left end.
				selectedLeft.SetCornerRadii (new float[] {
					12f,
					12f,
					0,
					0,
					0,
					0,
					12f,
					12f
				});
				selectedLeft.SetStroke (2, accentColor);
				food.SetBackgroundDrawable (selectedLeft);
				food.SetTextColor (Color.White);
				return;
			}
			
			// An unselected end tab is transparent and shows the white frame behind it.
			food.SetBackgroundColor (Color.Transparent);
			food.SetTextColor (accentColor);
			
		}

		void SetBeverages ()
		{
			
			if (category == "Beverages") {
				var selectedLeft = new GradientDrawable ();
				selectedLeft.SetColor ((int)accentColor);
				selectedLeft.SetStroke (2, accentColor);
				beverages.SetBackgroundDrawable (selectedLeft);
				beverages.SetTextColor (Color.White);
				return;
			}
			// Unselected middle tab: a white layer over an accent layer, where the insets leave
			// 2px accent lines showing. With Food selected the right edge gets a line next to
			// Extras; with Extras selected the left edge gets one next to Food; for any other
			// category the white layer covers everything.
			var sep = new LayerDrawable (new Drawable[] {
				new PaintDrawable (accentColor),
				new PaintDrawable (Color.White)
			});
			if (category == "Food")
				sep.SetLayerInset (1, 0, 2, 2, 2);
			else if (category == "Extras")
				sep.SetLayerInset (1, 2, 2, 0, 2);
			
			beverages.SetBackgroundDrawable (sep);

			beverages.SetTextColor (accentColor);
			
		}

		void SetExtras ()
		{
			
			if (category == "Extras") {
				var selectedRight = new GradientDrawable ();
				selectedRight.SetColor ((int)accentColor);
				// Only the right corners are rounded, matching the frame's right end.
				selectedRight.SetCornerRadii (new float[] {
					0,
					0,
					12f,
					12f,
					12f,
					12f,
					0,
					0
				});
				selectedRight.SetStroke (2, accentColor);
				extras.SetBackgroundDrawable (selectedRight);
				extras.SetTextColor (Color.White);
				return;
			}
			
			extras.SetBackgroundColor (Color.Transparent);
			extras.SetTextColor (accentColor);
			
		}
	}
}
