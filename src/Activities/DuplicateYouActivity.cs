/*
 * Lets the user pick a width from 0 to 20, stored in data.Settings.Width, and shows monthly
 * earnings and PV from CalculateMonthly for that width. The visual button opens VisualActivity
 * without depth. Moving on shows a PV disclosure at most once, then goes to DuplicateThemActivity,
 * or to SummaryActivity when the width is 0.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Edibles.Core.Models;

using PubSub;

namespace Edibles.Core.Activities
{
	[Activity (Label = "Duplicate You")]
	public class DuplicateYouActivity : BaseActivity, NumberPicker.IOnScrollListener
	{
		TextView earnings;
		NumberPicker picker;
		TextView pv;
		LinearLayout pvBG;

		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_next) {
				
				MonthlyTotals mt = data.CalculateMonthly (data.Settings.Customers, data.Settings.Width, 0);
				
				// The disclosure appears only while HasShownPVDisclosure is false, so it is shown
				// at most once.
				if (mt.PV > 5000 && !data.Settings.HasShownPVDisclosure) {
					
					View view = LayoutInflater.Inflate (Resource.Layout.Dialog_Disclosure_PV, null);

					new AlertDialog.Builder (this)
						.SetView (view)
						.SetPositiveButton ("Close", (object x, DialogClickEventArgs args) => {
						var dialog = x as AlertDialog;
						dialog.Dismiss ();
						// The flag is set and then published so that other listeners see it.
						data.Settings.HasShownPVDisclosure = true;
						
						this.Publish<Settings> ();
						
						// Navigation continues only once the dialog is closed.
						NavigateNext ();
					}).Show ();
				} else {
					NavigateNext ();	
				}
			}
			
			return base.OnMenuItemSelected (featureId, item);
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			titleResourceId = Resource.String.title_duplicateyou;

			base.OnCreate (bundle);
     
			SetContentView (Resource.Layout.Activities_DuplicateYou);

			earnings = FindViewById<TextView> (Resource.Id.activities_duplicateyou_earnings);
			pv = FindViewById<TextView> (Resource.Id.activities_duplicateyou_pv);
			pvBG = FindViewById<LinearLayout> (Resource.Id.activities_duplicateyou_pvBG);
			picker = FindViewById<NumberPicker> (Resource.Id.activities_duplicateyou_picker);
		
			picker.MinValue = 0;
			picker.MaxValue = 20;
			picker.Value = data.Settings.Width;

			picker.ValueChanged += delegate(object se, NumberPicker.ValueChangeEventArgs ea) {
				data.Settings.Width = ea.NewVal;
				UpdateValues ();
			};

			picker.SetOnScrollListener (this);
			picker.DescendantFocusability = DescendantFocusability.BlockDescendants;

			MonthlyTotals m = data.CalculateMonthly (-1, 0, 0);
			string earnText = Resources.GetString (Resource.String.general_earn_per_month, m.Earnings.ToString ("c"));
			FindViewById<TextView> (Resource.Id.activities_duplicateyou_singleEarning).TextFormatted = Android.Text.Html.FromHtml (earnText);

			FindViewById (Resource.Id.activities_duplicateyou_visual).Click += delegate {
				Android.Content.Intent i = new Android.Content.Intent (this, typeof(VisualActivity));
				i.PutExtra ("showDepth", false);
				StartActivity (i);	
			};

			UpdateValues ();
		}

		void UpdateValues ()
		{
			// The picker value is the second argument; the first is -1 and the third is 0.
			MonthlyTotals m = data.CalculateMonthly (-1, picker.Value, 0);
			earnings.Text = m.Earnings.ToString ("c");
			pv.Text = Math.Round (m.PV, 2).ToString ("N");
			pvBG.Visibility = data.Settings.ShowPV ? ViewStates.Visible : ViewStates.Gone;
		}

		void NavigateNext ()
		{
			// With width 0 the depth screen is skipped and the summary follows directly.
			if (data.Settings.Width == 0) {
				StartActivity (typeof(SummaryActivity));	
			} else {
				StartActivity (typeof(DuplicateThemActivity));	
			}
		}

		public void OnScrollStateChange (NumberPicker view, NumberPickerScrollState scrollState)
		{
			if (scrollState == NumberPickerScrollState.Idle) {
				this.Publish<Settings> ();
			}
		}
	}
}
