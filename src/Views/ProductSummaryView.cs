/*
 * A row view for one product that shows its name, packaging, thumbnail, quantity and per-use
 * price, and lets the user change the quantity. Plus and minus edit the shared Product object
 * directly and publish it. Every Product subscriber then runs, and this view redraws only when the
 * published object is its own. The price is redrawn on each Settings publication. The thumbnail
 * loads asynchronously after the view is added, so Dispose may run first, and Initialize checks
 * for that.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Edibles.Core.Activities;
using Edibles.Core.Handlers;
using Edibles.Core.Models;
using Newtonsoft.Json;
using PubSub;
using TinyIoC;

namespace Edibles.Core.Views
{
    public class ProductSummaryView : FrameLayout
    {
        Bitmap bitmap;
        TextView costPerDay;
        ImageView image;
        ImageView minus;
        TextView name;
        TextView packaging;
        ImageView plus;
        TextView quantity;
        readonly Product product;
        readonly DataHandler data;

        public ProductSummaryView(Product product, Context context, IAttributeSet attrs) : base(context, attrs)
        {
            data = TinyIoCContainer.Current.Resolve<DataHandler>();
            this.product = product;
            Initialize();
        }

        public ProductSummaryView(Product product, Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            data = TinyIoCContainer.Current.Resolve<DataHandler>();
            this.product = product;
            Initialize();
        }

        /// <summary>
        /// async void, so the constructor returns at the first await; the layout, handlers and
        /// subscriptions are all set before the thumbnail load starts.
        /// </summary>
        async void Initialize()
        {
            var view = View.Inflate(Context, Resource.Layout.View_ProductSummary, null);
            costPerDay = view.FindViewById<TextView>(Resource.Id.view_productsummary_costPerDay);
            image = view.FindViewById<ImageView>(Resource.Id.view_productsummary_image);
            minus = view.FindViewById<ImageView>(Resource.Id.view_productsummary_minus);
            name = view.FindViewById<TextView>(Resource.Id.view_productsummary_name);
            packaging = view.FindViewById<TextView>(Resource.Id.view_productsummary_packaging);
            plus = view.FindViewById<ImageView>(Resource.Id.view_productsummary_plus);
            quantity = view.FindViewById<TextView>(Resource.Id.view_productsummary_quantity);

            name.Text = product.name;
            packaging.Text = product.packaging;

            image.Click += (se, ea) =>  ShowDetails();
            name.Click += (se, ea) =>  ShowDetails();
            packaging.Click += (se, ea) => ShowDetails();
            minus.Click += (se, ea) => 
            {
                product.quantity -= 1;

                // Clamps at zero, e.g. 0 minus 1 gives -1 and is set back to 0; the product is
                // still published.
                if (product.quantity < 0)
                    product.quantity = 0;

                this.Publish(product);
            };
            plus.Click += (se, ea) => 
            {
                product.quantity += 1;
                this.Publish(product);
            };

            // Publications reach every Product subscriber, and the reference check keeps other
            // rows from redrawing.
            this.Subscribe<Product>((obj) => 
            {
                if (obj == product)
                    UpdateQuantity();
            });

            this.Subscribe<Settings>((obj) => 
            {
                UpdatePrice();
            });

            UpdateQuantity();
            UpdatePrice();

            AddView(view);

            bitmap = null; //We set this to null for the "Image Missing" scenario so we don't null crash after we dispose

            if (!string.IsNullOrWhiteSpace(product.image.thumbnail)){
                bitmap = await Task.Run(async () => await data.GetBitmapFromAssetPathAsync(product.BuildImagePath(ImageType.Thumb), ".png"));
            }

            if (image == null) //Disposed while the thumbnail loaded, so release it too
            {
                // Dispose runs again here because the first call found bitmap still null and so
                // did not release the bitmap that has just loaded.
                Dispose();
                return;
            }

            // A missing thumbnail name and a failed load both fall back to the placeholder
            // drawable.
            if (bitmap == null)
                image.SetImageResource(Resource.Drawable.image_missing_thumb);
            else
                image.SetImageBitmap(bitmap);
        }

        /// <summary>
        /// Unsubscribes and releases the image view and bitmap, nulling each field so a second call
        /// skips what is already released and Initialize can detect the disposal.
        /// </summary>
        public void Dispose()
        {
            this.Unsubscribe<Product>();
            this.Unsubscribe<Settings>();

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
        }

        void ShowDetails()
        {
            var intent = new Intent(Context, typeof(SkuActivity));
            // The product is passed to SkuActivity as a JSON string using the handler's serializer
            // settings, not as this object.
            intent.PutExtra("product", JsonConvert.SerializeObject(product, data.SerializeSettings));
            Context.StartActivity(intent);
        }

        void UpdateQuantity()
        {
            // A zero quantity hides the minus button and blanks the count.
            minus.Visibility = product.quantity == 0 ? ViewStates.Invisible : ViewStates.Visible;
            quantity.Text = product.quantity == 0 ? "" : product.quantity.ToString();
        }

        void UpdatePrice()
        {
            // The IBO price type shows cost and any other shows retail, formatted as currency for
            // the current culture.
            costPerDay.Text = Resources.GetString(Resource.String.general_per_use, (data.Settings.PriceType == PriceTypes.IBO ? product.cost : product.retail).ToString("c"));
        }
    }
}
