/*
 * Lets the user pick a depth from 0 to 20, stored in data.Settings.Depth, and shows monthly
 * earnings and PV from CalculateMonthly with the saved width and the picked depth. A fixed
 * single-earning line comes from CalculateMonthly(-1, 0, 0). The visual button opens
 * VisualActivity with depth shown. Moving on to SummaryActivity is checked against leg and total
 * PV limits.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Edibles.Core.Models;

using PubSub;

namespace Edibles.Core.Activities
{
	[Activity (Label = "Duplicate Them")]
	public class DuplicateThemActivity : BaseActivity, NumberPicker.IOnScrollListener
	{
		TextView earnings;
		NumberPicker picker;
		TextView pv;
		LinearLayout pvBG;

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			
			if (item.ItemId == Resource.Id.action_next) {
				// All three arguments are -1; LegPV is checked before PV, so an over-limit leg is
				// reported first.
				MonthlyTotals mt = data.CalculateMonthly (-1, -1, -1);
				
				if (mt.LegPV > 6000) {
					ShowDisclosure (Resource.String.alert_title_too_much_volume, Resource.String.alert_depth_volume);
				} else if (mt.PV > 80000) {
					ShowDisclosure (Resource.String.alert_title_too_much_volume, Resource.String.alert_depth_total_volume);
				} else {
					StartActivity (typeof(SummaryActivity));
				}
			}
			
			return base.OnMenuItemSelected (featureId, item);
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			titleResourceId = Resource.String.title_duplicatethem;

			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Activities_DuplicateThem);

			earnings = FindViewById<TextView> (Resource.Id.activities_duplicatethem_earnings);
			pv = FindViewById<TextView> (Resource.Id.activities_duplicatethem_pv);
			pvBG = FindViewById<LinearLayout> (Resource.Id.activities_duplicatethem_pvBG);
			picker = FindViewById<NumberPicker> (Resource.Id.activities_duplicatethem_picker);
		
			picker.MinValue = 0;
			picker.MaxValue = 20;
			picker.Value = data.Settings.Depth;

			picker.ValueChanged += delegate(object se, NumberPicker.ValueChangeEventArgs ea) {
				data.Settings.Depth = ea.NewVal;
				UpdateValues ();
			};

			picker.SetOnScrollListener (this);
			picker.DescendantFocusability = DescendantFocusability.BlockDescendants;

			MonthlyTotals m = data.CalculateMonthly (-1, 0, 0);
			// The currency-formatted earnings fill the string resource, which is then rendered as
			// HTML.
			string earnText = Resources.GetString (Resource.String.general_earn_per_month, new Java.Lang.String (m.Earnings.ToString ("c")));
			FindViewById<TextView> (Resource.Id.activities_duplicatethem_singleEarning).TextFormatted = Html.FromHtml (earnText);

			FindViewById (Resource.Id.activities_duplicatethem_visual).Click += delegate {
				Intent i = new Intent (this, typeof(VisualActivity));
				i.PutExtra ("showDepth", true);
				StartActivity (i);	
			};

			UpdateValues ();
		}

		void UpdateValues ()
		{
			// Width comes from saved settings and depth from the picker.
			MonthlyTotals m = data.CalculateMonthly (-1, data.Settings.Width, picker.Value);
			earnings.Text = m.Earnings.ToString ("c");
			pv.Text = Math.Round (m.PV, 2).ToString ("N");
			pvBG.Visibility = data.Settings.ShowPV ? ViewStates.Visible : ViewStates.Gone;
		}

		public void OnScrollStateChange (NumberPicker view, NumberPickerScrollState scrollState)
		{
			if (scrollState == NumberPickerScrollState.Idle) {
				this.Publish<Settings> ();
			}
		}
	}
}
