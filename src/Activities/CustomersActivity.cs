/*
 * Lets the user pick a customer count from 1 to 20, stored in data.Settings.Customers, and shows
 * the monthly earnings and PV that DataHandler.CalculateMonthly returns for it. Moving on to
 * DuplicateYouActivity is checked against two volume limits, and a disclosure may appear when the
 * screen opens. Settings are published once the picker stops scrolling.
 */
using System;

using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Edibles.Core.Models;

using PubSub;

namespace Edibles.Core.Activities
{
	[Activity (Label = "Customers")]
	public class CustomersActivity : BaseActivity, NumberPicker.IOnScrollListener
	{
		TextView earnings;
		NumberPicker picker;
		TextView pv;
		LinearLayout pvBG;

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_next) {
				// Volume is daily PV times days times customers: 10 PV over 30 days with 7
				// customers is 2100, above 2000, so the disclosure shows and navigation stops.
				if (data.DailyTotalPV () * data.Settings.Days * data.Settings.Customers > 2000) {
					ShowDisclosure (Resource.String.alert_title_too_much_volume, Resource.String.alert_customers_volume);
				} else if (data.DailyTotalPV () * data.Settings.Days * data.Settings.Customers < 50 && data.Settings.Customers < 10) {
					ShowDisclosure (Resource.String.alert_title_not_enough_retail, Resource.String.alert_customers_retail_volume);
				} else {
					StartActivity (typeof(DuplicateYouActivity));
				}
			}
			return base.OnMenuItemSelected (featureId, item);
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			titleResourceId = Resource.String.title_customers;
			
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Activities_Customers);

			earnings = FindViewById<TextView> (Resource.Id.activities_customers_earnings);
			pv = FindViewById<TextView> (Resource.Id.activities_customers_pv);
			pvBG = FindViewById<LinearLayout> (Resource.Id.activities_customers_pvBG);
			picker = FindViewById<NumberPicker> (Resource.Id.activities_customers_picker);

			picker.MinValue = 1;
			picker.MaxValue = 20;
			picker.Value = data.Settings.Customers;

			picker.ValueChanged += delegate(object se, NumberPicker.ValueChangeEventArgs ea) {
				// Settings change on every step, but they are only published when scrolling goes
				// idle.
				data.Settings.Customers = ea.NewVal;
				UpdateValues ();
			};

			picker.SetOnScrollListener (this);
			picker.DescendantFocusability = DescendantFocusability.BlockDescendants;

			UpdateValues ();

			// Personal volume over the chosen days of 150 or less shows a disclosure; the screen
			// stays usable.
			if (data.DailyTotalPV () * data.Settings.Days <= 150)
				ShowDisclosure (Resource.String.general_disclosure, Resource.String.general_elmedex_disclosure);
		}

		void UpdateValues ()
		{
			// The picker value goes in as the first argument, with 0 for the other two.
			MonthlyTotals m = data.CalculateMonthly (picker.Value, 0, 0);
			earnings.Text = m.Earnings.ToString ("c");
			pv.Text = Math.Round (m.PV, 2).ToString ("N");
			pvBG.Visibility = data.Settings.ShowPV ? ViewStates.Visible : ViewStates.Gone;
		}

		public void OnScrollStateChange (NumberPicker view, NumberPickerScrollState scrollState)
		{
			// Publishing only on Idle sends one Settings message per scroll instead of one per
			// value step.
			if (scrollState == NumberPickerScrollState.Idle) {
				this.Publish<Settings> ();
			}
		}
	}
}
