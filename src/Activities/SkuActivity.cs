/*
 * Shows one product's details and lets the user change how many of it they take per day, with
 * prices chosen by the IBO or retail setting. The product arrives as JSON and is swapped for the
 * matching object in data.Products, so quantity edits land on the shared list. The plus and minus
 * buttons change the quantity and publish the product; the display refreshes only through the
 * subscription held between OnStart and OnStop. The full image loads off the UI thread, and
 * Dispose releases the bitmap and view from OnDestroy, OnBackPressed, or after a load that
 * finishes once the screen is gone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using PubSub;
using Edibles.Core.Models;

namespace Edibles.Core.Activities
{
	[Activity(Label = "Product Details", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]			
	public class SkuActivity : BaseActivity
	{
		private Bitmap bitmap;
		private ImageView image;
		private ImageView minus;
		private ImageView plus;
		private TextView pricePerDay;
		private Product product;
		private TextView quantity;

		protected async override void OnCreate (Bundle bundle)
		{
			titleResourceId = Resource.String.title_sku;

			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Activities_Sku);

			product = JsonConvert.DeserializeObject<Product> (Intent.GetStringExtra ("product"), data.SerializeSettings);
			// First throws if no product in data.Products equals the deserialized copy. Keeping
			// the list's own instance means quantity changes reach the shared data, and the check
			// in the OnStart subscriber matches this object.
			product = data.Products.First (p => p.Equals (product));

			minus = FindViewById<ImageView> (Resource.Id.activities_sku_minus);
			plus = FindViewById<ImageView> (Resource.Id.activities_sku_plus);
			pricePerDay = FindViewById<TextView> (Resource.Id.activities_sku_pricePerDay);
			quantity = FindViewById<TextView> (Resource.Id.activities_sku_quantity);

			FindViewById<TextView> (Resource.Id.activities_sku_name).Text = product.SubCategory.Name + "–" + product.name;
			FindViewById<TextView> (Resource.Id.activities_sku_packaging).Text = product.packaging;
			// The price type picks both the amount and its label: IBO shows costTotal with " IBO
			// Cost", anything else shows retailTotal with " Retail Cost".
			FindViewById<TextView> (Resource.Id.activities_sku_cost).Text = (data.Settings.PriceType == PriceTypes.IBO ? product.costTotal : product.retailTotal).ToString ("c") + (data.Settings.PriceType == PriceTypes.IBO ? " IBO Cost" : " Retail Cost");
			FindViewById<TextView> (Resource.Id.activities_sku_useCost).Text = Resources.GetString (Resource.String.general_per_use, (data.Settings.PriceType == PriceTypes.IBO ? product.cost : product.retail).ToString ("c"));

			TextView pvbv = FindViewById<TextView> (Resource.Id.activities_sku_pvbv);
			if (data.Settings.ShowPV) {
				pvbv.Text = "PV/BV: " + product.pvTotal + "/" + product.bvTotal;
				pvbv.Visibility = Android.Views.ViewStates.Visible;
			} else {
				pvbv.Visibility = Android.Views.ViewStates.Gone;
			}

			// UpdateQuantity makes this button invisible at zero, so it can't be tapped to push
			// the quantity below zero.
			minus.Click += (se, ea) => {
				product.quantity--;
				// The display is not updated here; it changes only when the subscriber set up in
				// OnStart receives this publish.
				this.Publish (product);
			};

			plus.Click += (se, ea) => {
				product.quantity++;
				this.Publish (product);
			};
			FindViewById (Resource.Id.activities_sku_info).Click += (se, ea) => {
				Intent nutritionActivity = new Intent (this, typeof(NutritionActivity));
				nutritionActivity.PutExtra ("product", JsonConvert.SerializeObject (product, data.SerializeSettings));
				StartActivity (nutritionActivity);
			};

			// Fills the quantity, minus-button state and price-per-day before the image load
			// begins.
			UpdateQuantity ();

			image = FindViewById<ImageView> (Resource.Id.activities_sku_image);

			if (!String.IsNullOrWhiteSpace (product.image.full)) {
				// The await resumes on the UI thread, where the screen may already have been left
				// and Dispose may have cleared image.
				bitmap = await Task.Run<Bitmap> (() => data.GetBitmapFromAssetPathAsync (product.BuildImagePath (ImageType.Full), ".png"));

				if (image == null) { // the screen was left while the image loaded, so release it too
					Dispose (true);
					return;
				}

				// A failed load yields null, which shows the missing-image drawable instead.
				if (bitmap == null)
					image.SetImageResource (Resource.Drawable.image_missing_details);
				else
					image.SetImageBitmap (bitmap);
			}
		}

		protected override void OnDestroy ()
		{
			Dispose (true);
			
			base.OnDestroy ();
		}

		public override void OnBackPressed ()
		{
			Dispose (true);
			
			base.OnBackPressed ();
		}

		/// <summary>
		/// Returns true without inflating a menu or calling the base, so this screen adds no menu
		/// items.
		/// </summary>
		public override bool OnCreateOptionsMenu (Android.Views.IMenu menu)
		{
			return true;
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			
			// Compares the published product with this screen's product using ==, so only
			// publishes about this product refresh the display.
			this.Subscribe<Product> ((Product a) => {
				if (a == product) {
					UpdateQuantity ();
				}
			});
		}

		protected override void OnStop ()
		{
			base.OnStop ();

			this.Unsubscribe<Product> ();
		}
		
		/// <summary>
		/// Each field is nulled after release, so a second call from OnBackPressed then OnDestroy
		/// does nothing extra. A null image also tells the pending image load in OnCreate to stop.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (image != null) {
				image.SetImageBitmap (null);
				image.Dispose ();
				image = null;
			}
			
			if (bitmap != null) {
				bitmap.Dispose ();
				bitmap = null;
			}
			
			base.Dispose (disposing);
		}

		private void UpdateQuantity ()
		{
			// At zero the minus button hides and both texts are blanked. Example: quantity 3 at an
			// IBO cost of 1.50 shows "3" and 4.50 in currency format.
			minus.Visibility = product.quantity == 0 ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
			quantity.Text = product.quantity == 0 ? "" : product.quantity.ToString ();
			pricePerDay.Text = product.quantity == 0 ? "" : (product.quantity * (data.Settings.PriceType == PriceTypes.IBO ? product.cost : product.retail)).ToString ("c");
		}
	}
}
