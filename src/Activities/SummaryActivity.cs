/*
 * Builds a read-only summary once in OnCreate from the shared data and settings. It shows the
 * user's own daily product count, cost and optional PV, and what customers consume and spend at
 * retail. It also shows earnings for three scenarios from CalculateMonthly: customers alone,
 * customers with width, and customers with width and depth. Every monthly figure is the daily
 * figure multiplied by Settings.Days. PV lines are filled only when ShowPV is on. The start-over
 * menu item clears the data and relaunches EdiblesActivity at the root of a fresh task.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Edibles.Core.Models;

namespace Edibles.Core.Activities
{
	[Activity(Label = "Summary")]
	public class SummaryActivity : BaseActivity
	{
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			// Assigned before base.OnCreate, the same order the other screens use.
			titleResourceId = Resource.String.title_summary;

			
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Activities_Summary);

			// The Populate methods look up their views, so they must run after SetContentView;
			// before it, FindViewById finds none. Each one writes to its own views, so their order
			// among themselves does not matter.
			PopulateConsume ();
			PopulateProductCost ();
			PopulateProductGenerates ();
			PopulateCustomersConsume ();
			PopulateCustomersRetail ();
			PopulateCustomersYouEarn ();
			PopulateWidth ();
			PopulateDepth ();
		}

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			var id = item.ItemId;

			if (Resource.Id.action_startover == id) {
				// Clears the selection first. NewTask with ClearTask then removes the existing
				// screens, so Back cannot return to this stale summary.
				data.StartOver ();

				Intent ediblesActivity = new Intent (this, typeof(EdiblesActivity));
				ediblesActivity.SetFlags (ActivityFlags.NewTask | ActivityFlags.ClearTask);
				ediblesActivity.PutExtra ("StartOver", true);
				StartActivity (ediblesActivity);
			}

			// The base handler still runs for every item, start-over included.
			return base.OnMenuItemSelected (featureId, item);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.menu_startover, menu);

			return true;
		}

		private void PopulateConsume ()
		{
			TextView dailyProducts = FindViewById<TextView> (Resource.Id.activities_summary_products_per_day);
			TextView daysPerMonth = FindViewById<TextView> (Resource.Id.activities_summary_days_per_month);

			// Sums quantities across the selected products. Example: quantities 2 and 1 give 3
			// with suffix "s". The suffix is empty only for exactly 1, so 0 also gets "s".
			int products = data.SelectedProducts ().Sum (a => a.quantity);
			dailyProducts.Text = Resources.GetString (Resource.String.act_summary_products_per_day, products, products == 1 ? "" : "s");
			daysPerMonth.Text = Resources.GetString (Resource.String.act_summary_days_per_month, data.Settings.Days, data.Settings.Days == 1 ? "" : "s");
		}

		private void PopulateCustomersConsume ()
		{
			TextView customersNumber = FindViewById<TextView> (Resource.Id.activities_summary_customers_consume);
			TextView dailyProducts = FindViewById<TextView> (Resource.Id.activities_summary_customers_products_per_day);
			TextView daysPerMonth = FindViewById<TextView> (Resource.Id.activities_summary_customers_days_per_month);
			
			// Counts selected products rather than summing quantities, so the same selection of 2
			// and 1 gives 2 here.
			int products = data.SelectedProducts ().Count ();
			customersNumber.Text = Resources.GetString (Resource.String.act_summary_customers_consume, data.Settings.Customers);
			dailyProducts.Text = Resources.GetString (Resource.String.act_summary_products_per_day, products, products == 1 ? "" : "s");
			daysPerMonth.Text = Resources.GetString (Resource.String.act_summary_days_per_month, data.Settings.Days, data.Settings.Days == 1 ? "" : "s");
		}

		private void PopulateCustomersRetail ()
		{
			TextView dailyRetail = FindViewById<TextView> (Resource.Id.activities_summary_customers_daily_retail);
			TextView monthlyRetail = FindViewById<TextView> (Resource.Id.activities_summary_customers_monthly_retail);

			dailyRetail.Text = Resources.GetString (Resource.String.general_per_day, data.DailyTotalCost (PriceTypes.Retail).ToString ("c"));
			// The monthly figure is the daily retail total times Settings.Days. Example: 2.00 per
			// day over 30 days shows 60.00.
			monthlyRetail.Text = Resources.GetString (Resource.String.act_summary_dollars_per_month, (data.DailyTotalCost (PriceTypes.Retail) * data.Settings.Days).ToString ("c"));
		}

		private void PopulateCustomersYouEarn ()
		{
			TextView youEarnDollars = FindViewById<TextView> (Resource.Id.activities_summary_customers_dollars_you_earn);
			TextView youEarnPV = FindViewById<TextView> (Resource.Id.activities_summary_customers_pv_you_earn);
			// Width and depth are passed as 0, so this is the customers-only scenario that the
			// width and depth sections build on.
			MonthlyTotals monthlyTotals = data.CalculateMonthly(data.Settings.Customers, 0, 0);
			youEarnDollars.Text = Resources.GetString (Resource.String.act_summary_dollars_per_month, monthlyTotals.Earnings.ToString ("c"));
			// When ShowPV is off, the PV view is not written and keeps whatever the layout gives
			// it. PV is rounded to 2 places, then shown with "N", which adds group separators.
			if (data.Settings.ShowPV) {
				youEarnPV.Text = Resources.GetString (Resource.String.act_summary_pv_per_month, System.Math.Round (monthlyTotals.PV, 2).ToString ("N"));
			}
		}

		private void PopulateDepth ()
		{
			TextView depthBody = FindViewById<TextView> (Resource.Id.activities_summary_depth_body);
			TextView youEarnDollars = FindViewById<TextView> (Resource.Id.activities_summary_depth_dollars_you_earn);
			TextView youEarnPV = FindViewById<TextView> (Resource.Id.activities_summary_depth_pv_you_earn);
			// Uses all three settings; PopulateWidth passes depth 0 and PopulateCustomersYouEarn
			// passes 0 for both.
			MonthlyTotals monthlyTotals = data.CalculateMonthly (data.Settings.Customers, data.Settings.Width, data.Settings.Depth);
			depthBody.Text = Resources.GetString (Resource.String.act_summary_depth_body, data.Settings.Depth);
			youEarnDollars.Text = Resources.GetString (Resource.String.act_summary_dollars_per_month, monthlyTotals.Earnings.ToString ("c"));
			if (data.Settings.ShowPV) {
				youEarnPV.Text = Resources.GetString (Resource.String.act_summary_pv_per_month, System.Math.Round (monthlyTotals.PV, 2).ToString ("N"));
			}
		}

		private void PopulateProductCost ()
		{
			TextView dailyCost = FindViewById<TextView> (Resource.Id.activities_summary_daily_cost);
			TextView monthlyCost = FindViewById<TextView> (Resource.Id.activities_summary_monthly_cost);

			dailyCost.Text = Resources.GetString (Resource.String.general_per_day, data.DailyTotalCost ().ToString ("c"));
			monthlyCost.Text = Resources.GetString (Resource.String.act_summary_dollars_per_month, (data.DailyTotalCost () * data.Settings.Days).ToString ("c"));
		}

		private void PopulateProductGenerates ()
		{
			View pvLayout = FindViewById (Resource.Id.activity_summary_generates_pv);
			TextView pvDaily = FindViewById<TextView> (Resource.Id.activities_summary_daily_pv);
			TextView pvMonthly = FindViewById<TextView> (Resource.Id.activities_summary_monthly_pv);

			// Hides the whole PV block when ShowPV is off, so the unfilled texts below are never
			// seen.
			pvLayout.Visibility = data.Settings.ShowPV ? ViewStates.Visible : ViewStates.Gone;
			
			if (data.Settings.ShowPV) {
				pvDaily.Text = Resources.GetString (Resource.String.act_summary_pv_per_day, data.DailyTotalPV ().ToString ("N"));
				// Monthly PV is the daily PV total times Settings.Days, without the rounding the
				// earnings sections apply.
				pvMonthly.Text = Resources.GetString (Resource.String.act_summary_pv_per_month, (data.DailyTotalPV () * data.Settings.Days).ToString ("N"));
			}
		}

		private void PopulateWidth ()
		{
			TextView widthBody = FindViewById<TextView> (Resource.Id.activities_summary_width_body);
			TextView youEarnDollars = FindViewById<TextView> (Resource.Id.activities_summary_width_dollars_you_earn);
			TextView youEarnPV = FindViewById<TextView> (Resource.Id.activities_summary_width_pv_you_earn);
			// Width scenario: customers and width from settings, depth fixed at 0.
			MonthlyTotals monthlyTotals = data.CalculateMonthly(data.Settings.Customers, data.Settings.Width, 0);
			widthBody.Text = Resources.GetString (Resource.String.act_summary_width_body, data.Settings.Width);
			youEarnDollars.Text = Resources.GetString (Resource.String.act_summary_dollars_per_month, monthlyTotals.Earnings.ToString ("c"));
			if (data.Settings.ShowPV) {
				youEarnPV.Text = Resources.GetString (Resource.String.act_summary_pv_per_month, System.Math.Round (monthlyTotals.PV, 2).ToString ("N"));
			}
		}
	}
}
