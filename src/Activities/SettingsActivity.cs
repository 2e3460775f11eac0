/*
 * Edits data.Settings (country, price type, language, and the PV, retail markup and IBO training
 * toggles) through radio buttons and checked text views, publishing a Settings message after each
 * change. OnCreate seeds every view from the current settings. Which language buttons are visible
 * depends on the country: CA shows en and fr, and any other country shows en and es. The three
 * toggles are visible only with IBO pricing. A language change or a "ThemeChanged" result sets
 * needsRecreate, which is returned to the caller on back press and then cleared.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Edibles.Core.Models;
using PubSub;

namespace Edibles.Core.Activities
{
	[Activity]
	public class SettingsActivity : BaseActivity
	{
		RadioButton ca;
		RadioButton us;
		RadioButton ibo;
		RadioButton retail;
		RadioButton en;
		RadioButton es;
		RadioButton fr;
		CheckedTextView showPV;
		CheckedTextView showRetailMarkup;
		CheckedTextView isIBOTraining;
		/// <summary>
		/// Static, so it survives Recreate(), which builds a new instance of this activity.
		/// </summary>
		static bool needsRecreate;

		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			// Here data is the Intent parameter, which hides the inherited data member inside this
			// method.
			if(data != null)
			if(data.GetBooleanExtra("ThemeChanged", false))
			{
				needsRecreate = true;
				// Reruns OnCreate on a new instance, so every view is rebuilt from the settings.
				Recreate();
			}

			base.OnActivityResult(requestCode, resultCode, data);
		}

		public override void OnBackPressed()
		{
			var i = new Intent();
			// Tells the caller whether a language or theme change happened during this visit, then
			// resets the flag for the next one.
			i.PutExtra("ThemeChanged", needsRecreate);
			SetResult(Result.Ok, i);
			needsRecreate = false;
			base.OnBackPressed();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			return true;
		}

		protected override void OnCreate(Bundle bundle)
		{
			titleResourceId = Resource.String.title_settings;

			base.OnCreate(bundle);

			SetContentView(Resource.Layout.Activities_Settings);

			ca               = FindViewById<RadioButton>(Resource.Id.activities_settings_ca);
			us               = FindViewById<RadioButton>(Resource.Id.activities_settings_us);
			ibo              = FindViewById<RadioButton>(Resource.Id.activities_settings_ibo);
			retail           = FindViewById<RadioButton>(Resource.Id.activities_settings_retail);
			en               = FindViewById<RadioButton>(Resource.Id.activities_settings_en);
			// All three language buttons start hidden; the country switch below shows the ones
			// that apply.
			en.Visibility    = ViewStates.Gone;
			es               = FindViewById<RadioButton>(Resource.Id.activities_settings_es);
			es.Visibility    = ViewStates.Gone;
			fr               = FindViewById<RadioButton>(Resource.Id.activities_settings_fr);
			fr.Visibility    = ViewStates.Gone;
			showPV           = FindViewById<CheckedTextView>(Resource.Id.activities_settings_show_pv);
			showRetailMarkup = FindViewById<CheckedTextView>(Resource.Id.activities_settings_show_retail_markup);
			isIBOTraining    = FindViewById<CheckedTextView>(Resource.Id.activities_settings_is_ibo_training);

			var countries = FindViewById<RadioGroup>(Resource.Id.activities_settings_countries);
			// The default branch covers US and any other country value.
			switch (data.Settings.Country)
			{
				case Countries.CA:
					countries.Check(Resource.Id.activities_settings_ca);
					en.Visibility   = ViewStates.Visible;
					fr.Visibility   = ViewStates.Visible;
					break;
				default:
					countries.Check(Resource.Id.activities_settings_us);
					en.Visibility   = ViewStates.Visible;
					es.Visibility   = ViewStates.Visible;
					break;
			}

			var prices = FindViewById<RadioGroup>(Resource.Id.activities_settings_prices);
			prices.Check(data.Settings.PriceType == PriceTypes.IBO ? Resource.Id.activities_settings_ibo : Resource.Id.activities_settings_retail);

			var languages = FindViewById<RadioGroup>(Resource.Id.activities_settings_languages);
			// Any language other than es or fr checks English.
			switch (data.Settings.Language)
			{
				case "es":
					languages.Check(Resource.Id.activities_settings_es);
					break;
				case "fr":
					languages.Check(Resource.Id.activities_settings_fr);
					break;
				default:
					languages.Check(Resource.Id.activities_settings_en);
					break;
			}

			showPV.Checked = data.Settings.ShowPV;
			// ScaleY and Visibility are set together to match the end states of the animation in
			// ChangePriceType, so a later scale-up starts from a collapsed view.
			showPV.ScaleY = data.Settings.PriceType == PriceTypes.IBO ? 1 : 0;
			showPV.Visibility = data.Settings.PriceType == PriceTypes.IBO ? ViewStates.Visible : ViewStates.Gone;

			showRetailMarkup.Checked = data.Settings.ShowRetailMarkup;
			showRetailMarkup.ScaleY = data.Settings.PriceType == PriceTypes.IBO ? 1 : 0;
			showRetailMarkup.Visibility = data.Settings.PriceType == PriceTypes.IBO ? ViewStates.Visible : ViewStates.Gone;

			isIBOTraining.Checked = data.Settings.IsIBOTraining;
			isIBOTraining.ScaleY = data.Settings.PriceType == PriceTypes.IBO ? 1 : 0;
			isIBOTraining.Visibility = data.Settings.PriceType == PriceTypes.IBO ? ViewStates.Visible : ViewStates.Gone;


			var backgrounds = FindViewById<Button>(Resource.Id.activities_settings_backgrounds);
			backgrounds.Visibility = data.IsStandalone ? ViewStates.Visible : ViewStates.Gone;
			// Uses request code 1; OnActivityResult checks only the extra, not the request code.
			backgrounds.Click += (se, ea) => { StartActivityForResult(typeof(ThemesActivity), 1); };

			// Language is reset to en before the country changes, so the language message is
			// published while Settings.Country still holds the old country.
			us.Click += (se, ea) => 
			{
				ChangeLanguage("en");
				ChangeCountry(Countries.US);
			};

			ca.Click += (se, ea) => 
			{
				ChangeLanguage("en");
				ChangeCountry(Countries.CA);
			};

			ibo.Click += (se, ea) => ChangePriceType(PriceTypes.IBO);
			retail.Click += (se, ea) => ChangePriceType(PriceTypes.Retail);
			en.Click += (se, ea) => ChangeLanguage("en");
			es.Click += (se, ea) => ChangeLanguage("es");
			fr.Click += (se, ea) => ChangeLanguage("fr");

			showPV.Click += (se, ea) => ChangeShowPV();
			showRetailMarkup.Click += (se, ea) => ChangeShowRetailMarkup();
			isIBOTraining.Click += (se, ea) => ChangeIsIBOTraining();
		}

		/// <summary>
		/// Sets the IBO/Retail country to CA or US based on the selection
		/// </summary>
		void ChangeCountry(Countries country)
		{
			var languages = FindViewById<RadioGroup>(Resource.Id.activities_settings_languages);
			// Language is not set here; the click handlers call ChangeLanguage("en") first, which
			// matches the en check below.
			data.Settings.Country = country;

			switch (country)
			{
				case Countries.CA:
					en.Visibility   = ViewStates.Visible;
					es.Visibility   = ViewStates.Gone;
					fr.Visibility   = ViewStates.Visible;
					languages.Check(Resource.Id.activities_settings_en);
					break;
				default:
					en.Visibility   = ViewStates.Visible;
					es.Visibility   = ViewStates.Visible;
					fr.Visibility   = ViewStates.Gone;
					languages.Check(Resource.Id.activities_settings_en);
					break;
			}

			// Nothing compares against the old country, so clicking the current country again
			// still resets the products.
			data.ResetProducts();
		}

		void ChangeIsIBOTraining()
		{
			// Toggles only with non-retail pricing: IBO and unchecked becomes checked, while
			// Retail always leaves it unchecked.
			isIBOTraining.Checked = data.Settings.PriceType != PriceTypes.Retail && !isIBOTraining.Checked;
			data.Settings.IsIBOTraining = isIBOTraining.Checked;
			this.Publish<Settings>();
		}

		/// <summary>
		/// Sets the locale/display language
		/// </summary>
		/// <param name="language">locale</param>
		void ChangeLanguage(string language)
		{
			data.Settings.Language = language;
			// Makes the caller rebuild after back press.
			needsRecreate = true;
			// The language-specific message is published before the general Settings one.
			this.Publish<Settings.LanguageChanged>();
			this.Publish<Settings>();
		}

		/// <summary>
		/// Sets the pricing information display to IBO or retail
		/// </summary>
		async void ChangePriceType(PriceTypes priceType)
		{
			data.Settings.PriceType          = priceType;
			// Retail forces all three flags to false; IBO keeps their current values.
			data.Settings.ShowPV             = priceType == PriceTypes.Retail ? false : data.Settings.ShowPV;
			data.Settings.ShowRetailMarkup   = priceType == PriceTypes.Retail ? false : data.Settings.ShowRetailMarkup;
			data.Settings.IsIBOTraining      = priceType == PriceTypes.Retail ? false : data.Settings.IsIBOTraining;

			// Published before the checkboxes are synced to the new values below.
			this.Publish<Settings>();

			showPV.Checked = data.Settings.ShowPV;
			showRetailMarkup.Checked = data.Settings.ShowRetailMarkup;
			isIBOTraining.Checked = data.Settings.IsIBOTraining;

			// Animation length, shared by the expand and collapse cases.
			var milliseconds = 300;

			if (priceType == PriceTypes.IBO)
			{
				// Each view is made visible before its scale-up so that the animation can be seen.
				showPV.Visibility = ViewStates.Visible;
				showPV.Animate().ScaleY(1).SetDuration(milliseconds).Start();

				showRetailMarkup.Visibility = ViewStates.Visible;
				showRetailMarkup.Animate().ScaleY(1).SetDuration(milliseconds).Start();

				isIBOTraining.Visibility = ViewStates.Visible;
				isIBOTraining.Animate().ScaleY(1).SetDuration(milliseconds).Start();
			}
			else
			{
				showPV.Animate().ScaleY(0).SetDuration(milliseconds).Start();

				showRetailMarkup.Animate().ScaleY(0).SetDuration(milliseconds).Start();

				isIBOTraining.Animate().ScaleY(0).SetDuration(milliseconds).Start();

				// Waits 310 ms, just past the 300 ms animation, so the views become Gone only
				// after they have collapsed.
				await Task.Delay(milliseconds + 10);

				showPV.Visibility = ViewStates.Gone;
				showRetailMarkup.Visibility = ViewStates.Gone;
				isIBOTraining.Visibility = ViewStates.Gone;
			}
		}

		void ChangeShowPV()
		{
			// Same toggle rule as the IBO training flag: it can be checked only with non-retail
			// pricing.
			showPV.Checked = data.Settings.PriceType != PriceTypes.Retail && !showPV.Checked;
			data.Settings.ShowPV = showPV.Checked;
			this.Publish<Settings>();
		}

		void ChangeShowRetailMarkup()
		{
			// Same rule again: under Retail pricing a click always leaves the markup flag false.
			showRetailMarkup.Checked = data.Settings.PriceType != PriceTypes.Retail && !showRetailMarkup.Checked;
			data.Settings.ShowRetailMarkup = showRetailMarkup.Checked;
			this.Publish<Settings>();
		}
	}
}
