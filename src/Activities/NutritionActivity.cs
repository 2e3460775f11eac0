/*
 * Shows one product, received as JSON in the "product" intent extra: its name, its ingredients
 * and, when the product has a nutrition image path, a bitmap loaded off the UI thread. The bitmap
 * and the image view are released through Dispose, which runs on back press, on destroy, and when
 * a load finishes after the view was already cleared. Dispose nulls each field, so repeated calls
 * skip whatever is already released.
 */
using Android.App;
using Android.OS;
using System;
using System.Threading.Tasks;
using Android.Views;
using Edibles.Core.Models;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Content.PM;

namespace Edibles.Core.Activities
{
	[Activity(Label = "Nutrition", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class NutritionActivity : BaseActivity
	{
		/// <summary>
		/// Owned by this activity and released only in Dispose.
		/// </summary>
		Bitmap bitmap;
		ImageView image;

		public override void OnBackPressed()
		{
			Dispose(true);
			base.OnBackPressed();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Does not call the base method and adds no items.
			return true;
		}

		protected async override void OnCreate(Bundle bundle)
		{
			titleResourceId = Resource.String.title_nutrition;

			base.OnCreate(bundle);

			SetContentView(Resource.Layout.Activities_Nutrition);

			var product = Newtonsoft.Json.JsonConvert.DeserializeObject<Product>(Intent.GetStringExtra("product"), data.SerializeSettings);

			FindViewById<TextView>(Resource.Id.activities_nutrition_name).Text        = product.name;
			FindViewById<TextView>(Resource.Id.activities_nutrition_ingredients).Text = product.ingredients;

			image = FindViewById<ImageView>(Resource.Id.activities_nutrition_image);

			if (!String.IsNullOrWhiteSpace(product.image.nutrition))
			{
				// The loader runs on a thread-pool thread, and the await resumes on the UI thread
				// before the view is touched.
				bitmap = await Task.Run(() => data.GetBitmapFromAssetPathAsync(product.BuildImagePath(ImageType.Nutrition), ".png"));

				if (image == null) // the screen was left while the image loaded, so release it too
				{
					Dispose(true);
					return;
				}

				image.SetImageBitmap(bitmap);
			}
		}

		protected override void OnDestroy()
		{
			Dispose(true);
			base.OnDestroy();
		}

		protected override void Dispose(bool disposing)
		{
			// The bitmap is detached first so the view no longer holds it when both are disposed.
			if (image != null)
			{
				image.SetImageBitmap(null);
				image.Dispose();
				image = null;
			}

			if (bitmap != null)
			{
				bitmap.Dispose();
				bitmap = null;
			}

			base.Dispose(disposing);
		}
	}
}
