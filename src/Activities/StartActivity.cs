/*
 * Acts as the home screen after login. If settings do not yet record a successful login, it opens
 * LoginActivity for a result. On success it stores country, language and the login flag, publishes
 * language and settings changes, then builds the home layout. The layout's buttons open the
 * edibles list, two video modes, a country-specific registration page and settings. A settings
 * result flagged ThemeChanged recreates the activity. The theme image bitmap is kept in a field
 * and released in OnDestroy.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Widget;
using PubSub;
using Edibles.Core.Models;

namespace Edibles.Core.Activities
{
	[Activity(MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]			
	public class StartActivity : BaseActivity
	{
		/// <summary>
		/// Request codes that let OnActivityResult tell a settings result from a login result.
		/// </summary>
		private const int settingsActivity = 1;
		private const int loginActivity = 2;
		private Bitmap bitmapX;
		private ImageView imageX;

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent dataIntent)
		{
			if (requestCode == settingsActivity) {
				if (dataIntent != null && dataIntent.GetBooleanExtra ("ThemeChanged", false)) {
					// Recreate rebuilds the screen, so the home layout is drawn again under the
					// newly selected theme.
					Recreate ();
				}

				base.OnActivityResult (requestCode, resultCode, dataIntent);
			}

			if (requestCode == loginActivity && dataIntent != null) {
				bool success = dataIntent.GetBooleanExtra ("loginSuccess", false);
				if (success) {
					Countries country;
					// If the extra doesn't parse, country is left at the enum's default value.
					Countries.TryParse<Countries> (dataIntent.GetStringExtra ("loginCountry"), out country);
					this.data.Settings.Country = country;
					this.data.Settings.LoginSuccessful = success;
					this.data.Settings.Language = dataIntent.GetStringExtra ("loginLanguage");
					// Both publishes happen before ProcessIfLoginSuccessful builds the layout.
					this.Publish<Settings.LanguageChanged> ();
					this.Publish<Settings> ();
					this.ProcessIfLoginSuccessful ();
				} else {
					// A failed or cancelled login closes this screen instead of showing the home
					// layout.
					Finish ();
				}
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate(bundle);

			if (this.Intent.GetBooleanExtra ("StartOver", false)) {
				// The extra is removed so a later Recreate does not forward to EdiblesActivity a
				// second time. The code then continues to the login check below.
				this.Intent.RemoveExtra ("StartOver");
				Intent ediblesActivity = new Intent (this, typeof(EdiblesActivity));
				ediblesActivity.PutExtra ("StartOver", true);
				StartActivity (ediblesActivity);
			}

			if (this.data.Settings.LoginSuccessful) {
				this.ProcessIfLoginSuccessful();
			} else {
				StartActivityForResult (typeof(LoginActivity), loginActivity);
			}
		}

		protected override void OnDestroy ()
		{
			if (imageX != null) {
				imageX.SetImageBitmap (null);
				imageX.Dispose ();
				imageX = null;
			}
			
			if (bitmapX != null) {
				bitmapX.Dispose ();
				bitmapX = null;
			}
			
			base.OnDestroy ();
		}

		private void ProcessIfLoginSuccessful ()
		{
			// Runs before SetContentView, so the language is set before the layout is inflated.
			SetLanguage();

			SetContentView (Resource.Layout.Activities_Start);

			ActionBar.Hide ();

			FindViewById (Resource.Id.activities_start_edibles).Click += (se, ea) => {
				this.StartActivity (typeof(EdiblesActivity));
			};

			FindViewById (Resource.Id.activities_start_wia_video).Click += (se, ea) => {
				// The two video buttons differ only in this shared flag, set before VideoActivity
				// starts.
				this.data.ShowWiaVideo = true;
				this.StartActivity (typeof(VideoActivity));
			};

			FindViewById (Resource.Id.activities_start_video).Click += (se, ea) => {
				this.data.ShowWiaVideo = false;
				this.StartActivity (typeof(VideoActivity));
			};

			FindViewById (Resource.Id.activities_elmedex_register).Click += (object sender, EventArgs e) => {
				Android.Net.Uri uri = Android.Net.Uri.Parse(GetRegisterURL(this.data.Settings.Country.ToString()));
				Intent intent = new Intent (Intent.ActionView, uri);
				StartActivity (intent);
			};

			this.imageX = base.FindViewById<ImageView> (Resource.Id.activities_start_x);
			// Held in a field so OnDestroy can clear the view and dispose the bitmap.
			this.bitmapX = this.data.GetBitmapFromAssetPath (this.data.Settings.SelectedTheme.XPath);
			this.imageX.SetImageBitmap (this.bitmapX);
			
			var settings = FindViewById (Resource.Id.activities_start_settings);
			settings.Click += (se, ea) => {
				StartActivityForResult(typeof(SettingsActivity), settingsActivity);
			};
		}
		
		/// <summary>
		/// Only "CA" gets the Canadian URL; "US" and any other value fall to the US URL. Example:
		/// "GB" gives the US address. The first assignment is overwritten on every path.
		/// </summary>
		private string GetRegisterURL(string country)
		{
			string url = this.Resources.GetString(Resource.String.us_register_url);

			switch (country)
			{
			default:
			case "US":
				url = this.Resources.GetString(Resource.String.us_register_url);
				break;
			case "CA":
				url = this.Resources.GetString(Resource.String.ca_register_url);
				break;
			}
			return url;
		}
	}
}
