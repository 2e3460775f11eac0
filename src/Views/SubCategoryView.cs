/*
 * A section view for one subcategory: its name, one ProductSummaryView row per product, and price
 * and PV totals across those products. It subscribes to Product publications and recomputes the
 * totals only when the published product is in this subcategory, so quantity taps in its own rows
 * update the totals. Dispose unsubscribes and disposes each row it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Edibles.Core.Handlers;
using Edibles.Core.Models;
using TinyIoC;

namespace Edibles.Core.Views
{
    public class SubCategoryView : FrameLayout
    {
        DataHandler data;
        readonly SubCategory subCategory;
        View view;
        /// <summary>
        /// Kept so Dispose can release each row's subscriptions and bitmap.
        /// </summary>
        List<ProductSummaryView> productViews;

        public SubCategoryView(SubCategory subCategory, Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.subCategory = subCategory;
            Initialize();
        }

        public SubCategoryView(SubCategory subCategory, Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.subCategory = subCategory;
            Initialize();
        }

        void Initialize()
        {
            data = TinyIoCContainer.Current.Resolve<DataHandler>();
            productViews = new List<ProductSummaryView>();

            view = View.Inflate(Context, Resource.Layout.View_SubCategory, null);
            view.FindViewById<TextView>(Resource.Id.view_subcategory_name).Text = subCategory.Name;
            var products = view.FindViewById<LinearLayout>(Resource.Id.view_subcategory_products);

            foreach (var product in subCategory.Products)
            {
                var summary = new ProductSummaryView(product, Context, null);
                productViews.Add(summary);
                products.AddView(summary);
            }

            PubSub.PubSubExtensions.Subscribe<Product>(this, (product) => {
                // Publications for products outside this subcategory are ignored.
                if (subCategory.Products.Contains(product))
                    UpdateTotals();
            });

            UpdateTotals();

            AddView(view);
        }

        public void Dispose()
        {
            PubSub.PubSubExtensions.Unsubscribe<Product>(this);
            productViews.ForEach((obj) => obj.Dispose());
        }

        void UpdateTotals()
        {
            // Each total sums unit value times quantity, e.g. two products costing 1.50 with
            // quantities 2 and 0 give 3.00.
            var cost = subCategory.Products.Sum((product) => product.cost * product.quantity);
            var retail = subCategory.Products.Sum((product) => product.retail * product.quantity);
            var pv = subCategory.Products.Sum((product) => product.pv * product.quantity);
            var price = data.Settings.PriceType == PriceTypes.IBO ? cost : retail;
            var costPerDayView = view.FindViewById<TextView>(Resource.Id.view_subcategory_price);
            var pvView = view.FindViewById<TextView>(Resource.Id.view_subcategory_pv);

            costPerDayView.Text = Resources.GetString(Resource.String.general_per_day, price.ToString("c"));
            // The #.00 format drops a leading zero, so 0.5 shows as .50.
            pvView.Text = pv.ToString("#.00") + " PV";

            // A zero price hides the price; PV is hidden when it is zero or Settings.ShowPV is
            // false.
            costPerDayView.Visibility = price == 0 ? ViewStates.Invisible : ViewStates.Visible;
            pvView.Visibility = (data.Settings.ShowPV == false || pv == 0) ? ViewStates.Invisible : ViewStates.Visible;
        }
    }
}
