/*
 * Lets the user pick a day count from 1 to 30, stored in data.Settings.Days, showing cost and PV
 * as that count times DataHandler's daily totals. Moving on to CustomersActivity is checked
 * against a volume limit of 150, or 300 in IBO training mode. Settings are published once the
 * picker stops scrolling.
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
	[Activity (Label = "Days")]
	public class DaysActivity : BaseActivity, NumberPicker.IOnScrollListener
	{
		TextView cost;
		NumberPicker picker;
		TextView pv;
		LinearLayout pvBG;

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_next) {
				var vol = data.DailyTotalPV () * data.Settings.Days;
				// && binds before ||: 200 without training blocks at 150; 200 in training takes
				// the next branch; 350 in training blocks at 300.
				if (vol > 150 && !data.Settings.IsIBOTraining || vol > 300 && data.Settings.IsIBOTraining) {
					// The applicable limit is passed as the body string's format argument.
					ShowDisclosure (Resource.String.alert_title_too_much_volume, Resource.String.alert_days_volume, null, data.Settings.IsIBOTraining ? 300 : 150);
				} else if (vol > 150 && data.Settings.IsIBOTraining) {
					// Between 150 and 300 in training mode, the notice shows and navigation
					// continues once it is closed.
					ShowDisclosure (Resource.String.alert_title_ibo_training_mode, Resource.String.alert_ibo_training_mode, () => {
						StartActivity (typeof(CustomersActivity));
					});
				} else {
					StartActivity (typeof(CustomersActivity));
				}
			}
			return base.OnMenuItemSelected (featureId, item);
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			titleResourceId = Resource.String.title_days;
			
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Activities_Days);

			cost = FindViewById<TextView> (Resource.Id.activities_days_cost);
			pv = FindViewById<TextView> (Resource.Id.activities_days_pv);
			pvBG = FindViewById<LinearLayout> (Resource.Id.activities_days_pvBG);
			picker = FindViewById<NumberPicker> (Resource.Id.activities_days_picker);

			picker.MinValue = 1;
			picker.MaxValue = 30;
			picker.Value = data.Settings.Days;

			picker.ValueChanged += delegate(object se, NumberPicker.ValueChangeEventArgs ea) {
				data.Settings.Days = ea.NewVal;
				UpdateValues ();
			};

			picker.SetOnScrollListener (this);
			picker.DescendantFocusability = DescendantFocusability.BlockDescendants;

			UpdateValues ();
		}

		void UpdateValues ()
		{
			// Both values scale linearly: 5 days at a daily cost of 4 shows 20 as currency.
			cost.Text = (picker.Value * data.DailyTotalCost ()).ToString ("c");
			// PV is rounded to two decimals and printed with default formatting.
			pv.Text = Math.Round (picker.Value * data.DailyTotalPV (), 2).ToString ();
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
