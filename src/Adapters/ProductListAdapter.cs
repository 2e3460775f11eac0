/*
 * Binds a list of products to rows that show the name with its quantity and a per-day cost. The
 * shared DataHandler's price type decides whether cost or retail is used.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Edibles.Core.Handlers;
using Edibles.Core.Models;

namespace Edibles.Core.Adapters
{
    public class ProductListAdapter : BaseAdapter<Product>
    {
        private readonly Activity context;
        private readonly List<Product> items;
        private readonly DataHandler data;

        public override int Count
        {
            get { return items.Count; }
        }

        public ProductListAdapter(Activity context, List<Product> items)
        {
            // Resolved from the TinyIoC container, where Bootstrapper registers the loaded
            // DataHandler.
            data = TinyIoC.TinyIoCContainer.Current.Resolve<DataHandler>();

            this.context = context;
            this.items = items;
        }

        public override Product this[int position]
        {
            get { return items[position]; }
        }

        /// <summary>
        /// The id is just the position, so it does not follow an item if the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int ViewTypeCount
        {
            get { return 500; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // A recycled row is reused as it is and is always rebound below.
            if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.Row_ProductList, null);

            Product item = items[position];
            UpdateValues(view, item);

            return view;
        }

        private void UpdateValues(View view, Product product)
        {
            view.FindViewById<TextView>(Resource.Id.row_productlist_name).Text = product.SubCategory.Name + "–" + product.name + " (" + product.quantity + ")";

            // Daily cost is quantity times cost for IBO pricing and quantity times retail
            // otherwise. For example, a quantity of 2 at a retail of 1.50 gives 3.00, formatted as
            // currency.
            string costPerDay = context.Resources.GetString(Resource.String.general_per_day, (product.quantity * (data.Settings.PriceType == PriceTypes.IBO ? product.cost : product.retail)).ToString("c"));
            view.FindViewById<TextView>(Resource.Id.row_productlist_cost).Text = costPerDay;
        }
    }
}
