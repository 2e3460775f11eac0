/*
 * Entry screen with a hidden action bar and four buttons: home, plus one per category, each
 * starting CategoriesActivity with a "category" extra. Back and home go through GoHome unless the
 * app is standalone. A true "StartOver" extra launches the Food category at once, while this
 * screen is still created beneath it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

using Edibles.Core.Activities;

namespace Edibles.Core.Activities
{
	[Activity (ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = false)]
	public class EdiblesActivity : BaseActivity
	{
		public override void OnBackPressed ()
		{
			// Outside standalone mode back calls GoHome, which does nothing while HomeAction is
			// null.
			if (!data.IsStandalone) {
				GoHome ();
			} else {
				base.OnBackPressed ();
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// StartOver opens Food straight away, and this screen still finishes its own setup.
			if (Intent.GetBooleanExtra ("StartOver", false)) {
				Intent i = new Intent (this, typeof(CategoriesActivity));
				i.PutExtra ("category", "Food");
				StartActivity (i);
			}

			SetContentView (Resource.Layout.Activities_Edibles);

			ActionBar.Hide ();

			FindViewById (Resource.Id.activities_edibles_home).Click += delegate {
				if (data.IsStandalone) {
					// In standalone mode the home button acts like back.
					OnBackPressed ();
				} else {
					GoHome ();	
				}
			};

			FindViewById (Resource.Id.activities_edibles_food).Click += delegate {
				GoToCategories ("Food");
			};

			FindViewById (Resource.Id.activities_edibles_beverages).Click += delegate {
				GoToCategories ("Beverages");
			};

			FindViewById (Resource.Id.activities_edibles_extras).Click += delegate {
				GoToCategories ("Extras");
			};

		}

		void GoToCategories (string tab)
		{
			Intent i = new Intent (this, typeof(CategoriesActivity));
			i.PutExtra ("category", tab);
			StartActivity (i);
		}
	}
}
