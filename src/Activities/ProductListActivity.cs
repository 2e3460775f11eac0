/*
 * Lists the selected products in a ListView, sorted by subcategory and then by name. The "next"
 * menu item checks the day's PV total against a limit before moving on to DaysActivity. The limit
 * is 150, or 300 in IBO training mode.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using System.Linq;
using Edibles.Core.Models;
using Android.Views;
using Newtonsoft.Json;

using Product = Edibles.Core.Models.Product;
using Edibles.Core.Adapters;

namespace Edibles.Core.Activities
{
	[Activity(Label = "Products/day")]
	public class ProductListActivity : BaseActivity
	{
		public override bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			if (item.ItemId == Resource.Id.action_next)
			{
				// && binds tighter than ||, so an alert is shown when PV exceeds 150 outside
				// training or exceeds 300 in training. For example, PV 200 without training shows
				// this alert with 150 as the limit and no continue action, while PV 200 in
				// training skips it and reaches the next branch.
				if (data.DailyTotalPV() > 150 && !data.Settings.IsIBOTraining || data.DailyTotalPV() > 300 && data.Settings.IsIBOTraining)
					ShowDisclosure(Resource.String.alert_title_too_much_volume, Resource.String.alert_products_volume, null, data.Settings.IsIBOTraining ? 300 : 150);
				else if (data.DailyTotalPV() > 150 && data.Settings.IsIBOTraining)
				{
					// Between 150 and 300 in training mode, a notice is shown, and its action
					// still opens DaysActivity.
					ShowDisclosure(Resource.String.alert_title_ibo_training_mode, Resource.String.alert_ibo_training_mode, () => StartActivity(typeof(DaysActivity)));					
				}
				else
					StartActivity(typeof(DaysActivity));
			}

			// The base method runs for every item, including action_next.
			return base.OnMenuItemSelected(featureId, item);
		}

		protected override void OnCreate(Bundle bundle)
		{
			titleResourceId = Resource.String.title_productlist;

			base.OnCreate(bundle);
			SetContentView(Resource.Layout.Activities_ProductList);

			// Materialized into a list before it is handed to the adapter.
			var selected = data.SelectedProducts().OrderBy(a => a.subcategory).ThenBy(a => a.name).ToList();
			var list     = new ProductListAdapter(this, selected);

			FindViewById<ListView>(Resource.Id.activities_productlist_list).Adapter = list;
		}
	}
}
