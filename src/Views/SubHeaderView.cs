/*
 * A header strip showing the daily total cost and PV that DataHandler computes over all products.
 * It recomputes everything whenever any Settings or Product object is published, since either can
 * change the total, the price label or PV visibility. Values are also filled once at construction,
 * so the strip is correct before any publication.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Edibles.Core.Handlers;
using Edibles.Core.Models;
using TinyIoC;

namespace Edibles.Core.Views
{
    public class SubHeaderView : FrameLayout
    {
        TextView dailyTotal;
        TextView dailyTotalLabel;
        TextView pv;
        readonly DataHandler data;

        public SubHeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            data = TinyIoCContainer.Current.Resolve<DataHandler>();
            Initialize();
        }

        public SubHeaderView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            data = TinyIoCContainer.Current.Resolve<DataHandler>();
            Initialize();
        }

        void Initialize()
        {
            var view = View.Inflate(Context, Resource.Layout.View_SubHeader, null);

            dailyTotal = view.FindViewById<TextView>(Resource.Id.view_subheader_dailyTotal);
            dailyTotalLabel = view.FindViewById<TextView>(Resource.Id.view_subheader_dailyTotalLabel);
            pv = view.FindViewById<TextView>(Resource.Id.view_subheader_pv);

            PubSub.PubSubExtensions.Subscribe<Settings>(this, (settings) => {
                UpdateValues();
            });

            PubSub.PubSubExtensions.Subscribe<Product>(this, (product) => {
                UpdateValues();
            });

            UpdateValues();

            AddView(view);
        }

        void UpdateValues()
        {
            dailyTotal.Text = Resources.GetString(Resource.String.general_per_day, data.DailyTotalCost().ToString("c"));
            // The label switches between daily total and suggested retail wording on the same
            // price type that picks cost or retail in the product rows.
            dailyTotalLabel.Text = data.Settings.PriceType == PriceTypes.IBO ? Resources.GetString(Resource.String.view_subheader_daily_total) : Resources.GetString(Resource.String.view_subheader_daily_suggested_retail);

            // Rounded to two places before formatting; ###.00 shows 0.456 as .46 and 12.3 as
            // 12.30.
            var rounded = Math.Round(data.DailyTotalPV(), 2);

            pv.Text = rounded.ToString("###.00") + " PV";
            // Invisible rather than Gone, so hiding PV keeps its space in the layout.
            pv.Visibility = data.Settings.ShowPV ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}
