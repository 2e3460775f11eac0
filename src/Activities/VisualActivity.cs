/*
 * Draws a diagram of legs for the width and, optionally, the depth in the shared settings. It also
 * shows the customer count, the daily retail cost, and the monthly earnings and PV for that
 * layout. The showDepth intent extra decides whether depth legs are drawn and whether depth feeds
 * the monthly calculation. For that reason it is read in OnCreate before the three Populate
 * methods, which all depend on it.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Edibles.Core.Models;
using Edibles.Core.Views;
using Object = Java.Lang.Object;

namespace Edibles.Core.Activities
{
    [Activity]
    public class VisualActivity : BaseActivity
    {
        private bool showDepth;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        protected override void OnCreate(Bundle bundle)
        {
            titleResourceId = Resource.String.title_visual;

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Activities_Visual);

            showDepth = Intent.GetBooleanExtra("showDepth", false);

            PopulateWidth();
            PopulateDepth();
            PopulateStatistics();
        }

        private void PopulateDepth()
        {
            LinearLayout view = FindViewById<LinearLayout>(Resource.Id.activities_visual_depth_legs);
            // When depth is off, the depth display and text are hidden outright rather than left
            // empty.
            FindViewById<LinearLayout>(Resource.Id.activities_visual_depth_display).Visibility = showDepth ? ViewStates.Visible : ViewStates.Gone;
            FindViewById<LinearLayout>(Resource.Id.activities_visual_depth_text).Visibility = showDepth ? ViewStates.Visible : ViewStates.Gone;

            if (showDepth)
            {
                for (int n = 0; n < data.Settings.Depth; n++)
                {
                    // Each leg gets width 0 and weight 0.05, so the LinearLayout splits its width
                    // equally among the legs.
                    VisualLeg leg = new VisualLeg(0, this)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.05f)
                        };

                    view.AddView(leg);
                }
            }
        }

        private void PopulateStatistics()
        {
            TextView customers = FindViewById<TextView>(Resource.Id.activities_visual_customers);
            customers.Text = Resources.GetString(Resource.String.act_visual_customers, data.Settings.Customers, data.DailyTotalCost(PriceTypes.Retail).ToString("c"));

            MonthlyTotals totals = null;

            // Depth counts toward the totals only when it is shown; otherwise 0 is passed in its
            // place.
            if (showDepth)
            {
                totals = data.CalculateMonthly(-1, data.Settings.Width, data.Settings.Depth);
            }
            else
            {
                totals = data.CalculateMonthly(-1, data.Settings.Width, 0);
            }

            FindViewById<TextView>(Resource.Id.activities_visual_earnings).Text = totals.Earnings.ToString("c");
            // PV is rounded to two places and then formatted with group separators.
            FindViewById<TextView>(Resource.Id.activities_visual_pv).Text = Math.Round(totals.PV, 2).ToString("N");
        }

        private void PopulateWidth()
        {
            LinearLayout view = FindViewById<LinearLayout>(Resource.Id.activities_visual_width_legs);

            // A single width leg with depth shown is drawn as an invisible first leg plus a
            // visible leg with 70. The lone visible leg therefore sits in the second slot, the
            // same place where the loop below puts its 70 leg.
            if (data.Settings.Width == 1 && showDepth)
            {
                VisualLeg left = new VisualLeg(20, this)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.05f),
                        Visibility = ViewStates.Invisible
                    };

                view.AddView(left);

                VisualLeg right = new VisualLeg(70, this)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.05f)
                    };

                view.AddView(right);
            }
            else
            {
                for (int n = 0; n < data.Settings.Width; n++)
                {
                    // With depth shown, leg index 1 gets 70 and every other leg gets 20; with
                    // depth hidden, all legs get 0. For example, Width 3 with depth gives 20, 70,
                    // 20.
                    VisualLeg leg = new VisualLeg(n == 1 ? showDepth ? 70 : 0 : showDepth ? 20 : 0, this)
                        {
                            LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 0.05f)
                        };

                    view.AddView(leg);
                }
            }
        }
    }
}
