/*
 * Checks DataHandler's bonus brackets and monthly totals against figures worked out by hand. Every
 * test builds its handler through one helper: a single US product at IBO prices over a given
 * number of days. The bracket test probes one cent below each edge and the edge itself. The
 * monthly tests call CalculateMonthly with a customer count, a leg count and a depth, then compare
 * PV, LegPV and Earnings to six decimal places.
 */
using System.Collections.Generic;
using Edibles.Core.Handlers;
using Edibles.Core.Models;
using Xunit;

namespace Edibles.Tests
{
    // The calculator's rules: DataHandler.BonusBracket and CalculateMonthly, worked out by hand.
    public class CalculatorRulesTests
    {
        /// <summary>
        /// The single product has quantity 1, and its PV and BV are the per-day figures, with Days
        /// = 1. One period's volume therefore equals the arguments unless a test changes Days. Cost
        /// and retail both default to 1, so the markup, quantity x days x (retail - cost), is 0.
        /// </summary>
        static DataHandler Handler(double dailyPV, double dailyBV, double cost = 1, double retail = 1, bool markup = false)
        {
            var sub = new SubCategory { Country = "US" };
            return new DataHandler(null, true)
            {
                Products = new List<Product> { new Product { SubCategory = sub, quantity = 1, pv = dailyPV, bv = dailyBV, cost = cost, retail = retail } },
                Settings = new Settings { Country = Countries.US, Days = 1, PriceType = PriceTypes.IBO, ShowRetailMarkup = markup }
            };
        }

        [Fact]
        public void BonusBracketChangesAtEachEdge()
        {
            var data = Handler(0, 0);
            var edges = new[] { 100d, 300, 600, 1000, 1500, 2500, 4000, 6000, 7500 };
            var rates = new[] { 0d, 0.03, 0.06, 0.09, 0.12, 0.15, 0.18, 0.21, 0.23, 0.25 };

            // rates has one entry more than edges. rates[i] holds just below edges[i], and rates[i
            // + 1] holds from it on: 99.99 gives 0 and 100 gives 0.03; 299.99 gives 0.03 and 300
            // gives 0.06.
            for (int i = 0; i < edges.Length; i++)
            {
                Assert.Equal(rates[i], data.BonusBracket(edges[i] - 0.01));
                Assert.Equal(rates[i + 1], data.BonusBracket(edges[i]));
            }
        }

        [Fact]
        public void MonthlyTotalsGrowWithCustomersWidthAndDepth()
        {
            // 10 PV and 10 BV a day for 30 days: 300 PV for you, 4 customers make it 1500.
            var data = Handler(10, 10);
            data.Settings.Days = 30;

            var you = data.CalculateMonthly(4, 0, 0);
            Assert.Equal(1500, you.PV);
            Assert.Equal(1500, you.LegPV);
            // 1500 PV sits exactly on the 1500 edge, so it already earns the 15% rate.
            Assert.Equal(0.15 * 1500, you.Earnings, 6);

            // Two legs of depth 1: each leg 3000 PV (18%, 540 kept by the leg), total 7500 PV (25%).
            var org = data.CalculateMonthly(4, 2, 1);
            Assert.Equal(3000, org.LegPV);
            Assert.Equal(7500, org.PV);
            // 7500 is 1500 plus two legs of 3000. The earnings are 0.25 x 7500 = 1875, less 2 x
            // 540 = 1080 kept by the legs, which gives 795.
            Assert.Equal(0.25 * 7500 - 2 * 0.18 * 3000, org.Earnings, 6);
        }

        [Fact]
        public void ExtraVolumeStepsStartAbove10000And12500And15000()
        {
            // With no customers and one day, PV equals the daily figure. At exactly 10000 the rate
            // is still 25%; it becomes 26% above 10000, 28% above 12500 and 31% above 15000.
            Assert.Equal(0.25 * 10000, Handler(10000, 10000).CalculateMonthly(0, 0, 0).Earnings, 6);
            Assert.Equal(0.26 * 10001, Handler(10001, 10001).CalculateMonthly(0, 0, 0).Earnings, 6);
            Assert.Equal(0.28 * 12501, Handler(12501, 12501).CalculateMonthly(0, 0, 0).Earnings, 6);
            Assert.Equal(0.31 * 15001, Handler(15001, 15001).CalculateMonthly(0, 0, 0).Earnings, 6);
        }

        [Fact]
        public void RetailMarkupCountsOnlyWhenShownOrRetailPrices()
        {
            // 100 PV a day, one customer, one day: 200 PV at 3%; markup 1 x 1 x (5 - 2).
            Assert.Equal(0.03 * 200, Handler(100, 100, 2, 5).CalculateMonthly(1, 0, 0).Earnings, 6);
            // ShowRetailMarkup adds the 3 of markup on top of the 6 of bonus.
            Assert.Equal(0.03 * 200 + 3, Handler(100, 100, 2, 5, markup: true).CalculateMonthly(1, 0, 0).Earnings, 6);

            var retail = Handler(100, 100, 2, 5);
            retail.Settings.PriceType = PriceTypes.Retail;
            // Retail prices add the markup even with ShowRetailMarkup left off.
            Assert.Equal(0.03 * 200 + 3, retail.CalculateMonthly(1, 0, 0).Earnings, 6);
        }
    }
}
