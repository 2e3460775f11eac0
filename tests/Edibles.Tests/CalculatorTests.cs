/*
 * Drives the device program through the calculator's screens and checks the figures each one
 * shows: picking products, then Days, Customers, Duplicate You, Duplicate Them and Summary. Each
 * test builds a command list, often by extending the shared TwoOatShakes or ToDuplicateYou prefix
 * with Then, and runs it signed in on a fresh Phone. It then reads s[n], the screen after the nth
 * command given. Totals are checked as exact strings, so any change in prices, PV or earnings
 * arithmetic shows up as a failed match. The last test checks that choices are kept in the data
 * folder between runs, and that lowering the stored versions sends the next start back to Login.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Edibles.Tests
{
    // Product choice to summary, and persistence, signed in as a US owner with the default settings (IBO prices, show PV, retail markup on).
    // Oat Shake: $2.00 cost, $3.00 retail, 1 PV and 1.5 BV a use; Green Tea: $1.00, 0.5 PV.
    [Collection("phone")]
    public class CalculatorTests
    {
        /// <summary>
        /// Opens the food list and adds two of its first product, the Oat Shake; as a prefix these
        /// four commands leave s[4] on the food list with a quantity of 2.
        /// </summary>
        static readonly string[] TwoOatShakes = { "tap activities_start_edibles", "tap activities_edibles_food",
            "tap view_productsummary_plus 1", "tap view_productsummary_plus 1" };

        // Two Oat Shakes a day, 30 days (60 PV), 4 customers: the customers screen opens with the low-volume disclosure.
        static readonly string[] ToDuplicateYou = TwoOatShakes.Concat(new[] { "menu action_next", "menu action_next",
            "menu action_next", "close", "menu action_next" }).ToArray();

        /// <summary>
        /// Returns a new array, so the shared prefixes are never changed and every test can reuse
        /// them.
        /// </summary>
        static string[] Then(string[] first, params string[] more)
        {
            return first.Concat(more).ToArray();
        }

        [Fact]
        public void ChoosingProductsUpdatesTotals()
        {
            using var phone = new Phone();
            // Adds two Oat Shakes, removes one, then adds a Green Tea from the beverages tab. s[4]
            // shows 2 × $2.00 = $4.00 and 2.00 PV, and s[7] shows $2.00 + $1.00 = $3.00 and 1 +
            // 0.5 = 1.50 PV. Next lists both on the per-day screen (s[8]), and back then reset
            // clears the choices (s[10]).
            var s = phone.RunSignedIn(Then(TwoOatShakes, "tap view_productsummary_minus 1", "tap activities_categories_tabs_beverages",
                "tap view_productsummary_plus 1", "menu action_next", "back", "menu action_reset"));

            Assert.Contains("ImageView view_productsummary_image#1 image=Product Images/US/Food/Thumbs/oat-shake.png", s[2]);
            // The second product has no thumbnail, so the placeholder image is shown in its place.
            Assert.Contains("ImageView view_productsummary_image#2 image=image_missing_thumb", s[2]);
            Assert.Contains("TextView view_productsummary_costPerDay#1 \"$2.00/use\"", s[2]);
            Assert.Contains("TextView view_productsummary_quantity#1 \"2\"", s[4]);
            Assert.Contains("TextView view_subcategory_price#1 \"$4.00/day\"", s[4]);
            Assert.Contains("TextView view_subheader_dailyTotal \"$4.00/day\"", s[4]);
            Assert.Contains("TextView view_subheader_pv \"2.00 PV\"", s[4]);
            Assert.Contains("TextView view_productsummary_quantity#1 \"1\"", s[5]);
            Assert.Contains("TextView view_productsummary_name#1 \"Green Tea\"", s[6]);
            Assert.Contains("TextView view_subheader_dailyTotal \"$3.00/day\"", s[7]);
            Assert.Contains("TextView view_subheader_pv \"1.50 PV\"", s[7]);
            Assert.Contains("TextView row_productlist_name#1 \"Shakes–Oat Shake (1)\"", s[8]);
            Assert.Contains("TextView row_productlist_name#2 \"Teas–Green Tea (1)\"", s[8]);
            Assert.Contains("TextView row_productlist_cost#2 \"$1.00/day\"", s[8]);
            Assert.Contains("TextView view_subheader_dailyTotal \"$0.00/day\"", s[10]);
            Assert.Contains("TextView view_productsummary_quantity#1 \"\"", s[10]);
        }

        [Fact]
        public void ProductDetailsAndNutrition()
        {
            using var phone = new Phone();
            // Opens the Oat Shake's detail screen (s[3]), raises its quantity twice there, opens
            // the nutrition page, then goes back twice to the food list.
            var s = phone.RunSignedIn("tap activities_start_edibles", "tap activities_edibles_food", "tap view_productsummary_name 1",
                "tap activities_sku_plus", "tap activities_sku_plus", "tap activities_sku_info", "back", "back");

            Assert.Contains("TextView activities_sku_name \"Shakes–Oat Shake\"", s[3]);
            // $60.00 at $2.00 a use is 30 uses, which matches PV/BV 30/45 at 1 PV and 1.5 BV a
            // use.
            Assert.Contains("TextView activities_sku_cost \"$60.00 IBO Cost\"", s[3]);
            Assert.Contains("TextView activities_sku_useCost \"$2.00/use\"", s[3]);
            Assert.Contains("TextView activities_sku_pvbv \"PV/BV: 30/45\"", s[3]);
            Assert.Contains("image=Product Images/US/Food/Full/oat-shake.png", s[3]);
            Assert.Contains("TextView activities_sku_quantity \"2\"", s[5]);
            Assert.Contains("TextView activities_sku_pricePerDay \"$4.00\"", s[5]);
            Assert.Contains("TextView view_subheader_dailyTotal \"$4.00/day\"", s[5]);
            Assert.Contains("TextView activities_nutrition_name \"Oat Shake\"", s[6]);
            Assert.Contains("image=Product Images/US/Food/Nutrition Information/oat-shake.png", s[6]);
            // The quantity set on the detail screen carries back to the food list.
            Assert.Contains("TextView view_productsummary_quantity#1 \"2\"", s[8]);
        }

        [Fact]
        public void ProductsPerDayWarnAboveTheDailyVolume()
        {
            // 101 Berry Shakes (1.5 PV each) make 151.5 PV a day: too much, but within training mode's 300.
            var berries = Enumerable.Repeat("tap view_productsummary_plus 2", 101);
            using var phone = new Phone();
            // Commands 3 to 103 are the 101 taps, so s[104] is the per-day list and s[105] holds
            // the warning raised by the next step; after close, s[106] stays on Products per Day.
            // The run then turns training mode on (s[111]) and comes back with the quantities
            // kept. The warning now says training mode allows it (s[116]), and closing it moves on
            // to Days (s[117]).
            var s = phone.RunSignedIn(Then(new[] { "tap activities_start_edibles", "tap activities_edibles_food" }.Concat(berries).ToArray(),
                "menu action_next", "menu action_next", "close", "back", "back", "back", "tap activities_start_settings",
                "tap activities_settings_is_ibo_training", "back", "tap activities_start_edibles", "tap activities_edibles_food",
                "menu action_next", "menu action_next", "close"));

            Assert.Contains("Your daily products add up to more than 150 PV.", s[105]);
            Assert.Contains("== Products per Day", s[106]);
            Assert.Contains("CheckedTextView activities_settings_is_ibo_training \"IBO Training Mode\" checked", s[111]);
            Assert.Contains("That is allowed in IBO training mode only.", s[116]);
            Assert.Contains("== Days", s[117]);
        }

        [Fact]
        public void DaysFollowThePickerAndCheckTheMonthlyVolume()
        {
            // Six Oat Shakes give 6 × $2.00 × 30 days = $360.00 and 6 × 1 × 30 = 180 PV on the
            // Days screen (s[10]).
            var sixShakes = Then(TwoOatShakes, Enumerable.Repeat("tap view_productsummary_plus 1", 4).ToArray());
            using var phone = new Phone();
            // Next is refused with the monthly warning (s[11]). After close, picking 20 days gives
            // 6 × $2.00 × 20 = $240.00 and 120 PV (s[13]), and next then reaches Customers
            // (s[14]).
            var s = phone.RunSignedIn(Then(sixShakes, "menu action_next", "menu action_next", "menu action_next", "close",
                "pick activities_days_picker 20", "menu action_next"));

            Assert.Contains("TextView activities_days_cost \"$360.00\"", s[10]);
            Assert.Contains("TextView activities_days_pv \"180\"", s[10]);
            Assert.Contains("more than 150 PV per month", s[11]);
            Assert.Contains("TextView activities_days_cost \"$240.00\"", s[13]);
            Assert.Contains("TextView activities_days_pv \"120\"", s[13]);
            Assert.Contains("== Customers", s[14]);
        }

        [Fact]
        public void CustomersEarnAndCheckTheirVolume()
        {
            // Four Oat Shakes: 120 PV a month. 4 customers: 600 PV at 9% of 900 BV, plus 4 x 30 x $4.00 markup.
            var fourShakes = Then(TwoOatShakes, "tap view_productsummary_plus 1", "tap view_productsummary_plus 1");
            using var phone = new Phone();
            // Next from Days opens Customers with a dialog (s[9]). Picking 20 customers gives 20 ×
            // 120 + 120 = 2,520 PV and $3,080.40, of which 20 × 30 × $4.00 = $2,400.00 is markup.
            // The next step then raises a dialog (s[12]); after going back to 4 customers, next
            // leads to Duplicate You (s[15]).
            var s = phone.RunSignedIn(Then(fourShakes, "menu action_next", "menu action_next", "menu action_next", "close",
                "pick activities_customers_picker 20", "menu action_next", "close", "pick activities_customers_picker 4", "menu action_next"));

            Assert.Contains("-- dialog", s[9]);
            Assert.Contains("TextView activities_customers_earnings \"$561.00\"", s[10]);
            Assert.Contains("TextView activities_customers_pv \"600.00\"", s[10]);
            Assert.Contains("TextView activities_customers_earnings \"$3,080.40\"", s[11]);
            Assert.Contains("TextView activities_customers_pv \"2,520.00\"", s[11]);
            Assert.Contains("-- dialog", s[12]);
            Assert.Contains("== Duplicate You", s[15]);
        }

        [Fact]
        public void DuplicateYouShowsThePVDisclosureOnce()
        {
            using var phone = new Phone();
            // After the nine ToDuplicateYou commands, s[9] is Duplicate You with the defaults. One
            // IBO alone earns $267.00: $240.00 is markup on 4 × 30 × $2.00, and the rest is bonus.
            // A width of 6 gives 7 × 300 = 2,100 PV. Picking 20 gives 21 × 300 = 6,300 PV (s[10]);
            // next then shows a disclosure citing 5,000 PV (s[11]), and closing it goes on to
            // Duplicate Them (s[12]).
            var s = phone.RunSignedIn(Then(ToDuplicateYou, "pick activities_duplicateyou_picker 20", "menu action_next", "close",
                "back", "menu action_next", "back", "pick activities_duplicateyou_picker 0", "menu action_next"));

            Assert.Contains("TextView activities_duplicateyou_earnings \"$550.50\"", s[9]);
            Assert.Contains("TextView activities_duplicateyou_singleEarning \"On your own you earn $267.00 per month.\"", s[9]);
            Assert.Contains("TextView activities_duplicateyou_pv \"2,100.00\"", s[9]);
            Assert.Contains("TextView activities_duplicateyou_earnings \"$1,873.50\"", s[10]);
            Assert.Contains("TextView activities_duplicateyou_pv \"6,300.00\"", s[10]);
            Assert.Contains("TextView \"5,000 PV\"", s[11]);
            Assert.Contains("== Duplicate Them", s[12]);
            // Going back and forward again reaches Duplicate Them with no dialog, so the
            // disclosure is not shown a second time.
            Assert.Contains("== Duplicate Them", s[14]);
            Assert.DoesNotContain("-- dialog", s[14]);
            // With a width of 0 the earnings fall back to the single-IBO $267.00.
            Assert.Contains("TextView activities_duplicateyou_earnings \"$267.00\"", s[16]);
            Assert.Contains("== Summary", s[17]);
        }

        [Fact]
        public void DuplicateThemChecksLegAndTotalVolume()
        {
            using var phone = new Phone();
            // s[10] is Duplicate Them with the defaults: width 6 and depth 4 make 1 + 6 × (1 + 4)
            // = 31 IBOs, and 31 × 300 = 9,300 PV. A depth of 20 raises a disclosure (s[12]). Width
            // 20 with depth 19 makes 1 + 20 × (1 + 19) = 401 IBOs, or 120,300 PV (s[18]), and next
            // raises a disclosure with different text (s[19]). A depth of 4 then lets the run
            // reach Summary (s[22]).
            var s = phone.RunSignedIn(Then(ToDuplicateYou, "menu action_next", "pick activities_duplicatethem_picker 20", "menu action_next",
                "close", "back", "pick activities_duplicateyou_picker 20", "menu action_next", "close",
                "pick activities_duplicatethem_picker 19", "menu action_next", "close", "pick activities_duplicatethem_picker 4", "menu action_next"));

            Assert.Contains("TextView activities_duplicatethem_earnings \"$1,702.50\"", s[10]);
            Assert.Contains("TextView activities_duplicatethem_pv \"9,300.00\"", s[10]);
            Assert.Contains("TextView dialog_disclosure_body", s[12]);
            Assert.Contains("TextView activities_duplicatethem_pv \"120,300.00\"", s[18]);
            Assert.Contains("TextView dialog_disclosure_body", s[19]);
            Assert.NotEqual(Line(s[12], "dialog_disclosure_body"), Line(s[19], "dialog_disclosure_body"));
            Assert.Contains("== Summary", s[22]);
        }

        static string Line(string screen, string id)
        {
            // First throws when no line mentions the id, which fails the test.
            return screen.Split('\n').First(l => l.Contains(id));
        }

        [Fact]
        public void VisualShowsLegsAndEarnings()
        {
            using var phone = new Phone();
            // Opens the visual from Duplicate You (s[10]), then, after back and next, from
            // Duplicate Them (s[13]). With the default width of 6 the first visual has a sixth leg
            // line but no seventh, and no depth legs. The $6.00 a day per customer is 2 × $3.00
            // retail.
            var s = phone.RunSignedIn(Then(ToDuplicateYou, "tap activities_duplicateyou_visual", "back", "menu action_next",
                "tap activities_duplicatethem_visual"));

            Assert.Contains("view_visual_leg_line#6", s[10]);
            Assert.DoesNotContain("view_visual_leg_line#7", s[10]);
            Assert.DoesNotContain("activities_visual_depth_legs", s[10]);
            Assert.Contains("TextView activities_visual_customers \"4 customers, each buying $6.00 per day\"", s[10]);
            Assert.Contains("TextView activities_visual_earnings \"$550.50\"", s[10]);
            Assert.Contains("view_visual_leg_line#10", s[13]);
            Assert.Contains("TextView activities_visual_earnings \"$1,702.50\"", s[13]);
            Assert.Contains("TextView activities_visual_pv \"9,300.00\"", s[13]);
        }

        [Fact]
        public void SummaryShowsEveryFigureAndStartsOver()
        {
            using var phone = new Phone();
            // Two nexts after ToDuplicateYou reach Summary (s[11]). Start over returns to the food
            // list with nothing chosen (s[12]); one Oat Shake is then added and shown on the
            // per-day list (s[14]), and Days is back at 30 (s[15]).
            var s = phone.RunSignedIn(Then(ToDuplicateYou, "menu action_next", "menu action_next", "menu action_startover",
                "tap view_productsummary_plus 1", "menu action_next", "menu action_next"));
            var summary = s[11];

            // Each figure follows from two Oat Shakes and four customers: $4.00 × 30 = $120.00, 2
            // × 30 = 60 PV, $6.00 × 30 = $180.00 retail, and 60 + 4 × 60 = 300 PV. The Width and
            // Depth lines repeat the figures checked on their own screens.
            foreach (var line in new[] {
                "activities_summary_products_per_day \"2 products per day\"", "activities_summary_days_per_month \"30 days per month\"",
                "activities_summary_daily_cost \"$4.00/day\"", "activities_summary_monthly_cost \"$120.00 per month\"",
                "activities_summary_daily_pv \"2.00 PV per day\"", "activities_summary_monthly_pv \"60.00 PV per month\"",
                "activities_summary_customers_consume \"Retail customers: 4\"", "activities_summary_customers_daily_retail \"$6.00/day\"",
                "activities_summary_customers_monthly_retail \"$180.00 per month\"", "activities_summary_customers_dollars_you_earn \"$267.00 per month\"",
                "activities_summary_customers_pv_you_earn \"300.00 PV per month\"", "activities_summary_width_body \"Width: 6 IBOs who do what you do\"",
                "activities_summary_width_dollars_you_earn \"$550.50 per month\"", "activities_summary_width_pv_you_earn \"2,100.00 PV per month\"",
                "activities_summary_depth_body \"Depth: 4 levels below each of them\"",
                "activities_summary_depth_dollars_you_earn \"$1,702.50 per month\"", "activities_summary_depth_pv_you_earn \"9,300.00 PV per month\"" })
                Assert.Contains("TextView " + line, summary);

            Assert.Contains("== Products", s[12]);
            Assert.Contains("TextView view_subheader_dailyTotal \"$0.00/day\"", s[12]);
            Assert.Contains("TextView view_productsummary_name#1 \"Oat Shake\"", s[12]);
            Assert.Contains("TextView row_productlist_name \"Shakes–Oat Shake (1)\"", s[14]);
            Assert.Contains("NumberPicker activities_days_picker value=30", s[15]);
        }

        [Fact]
        public void ChoicesComeBackOnTheNextStartUnlessTheVersionsRise()
        {
            using var phone = new Phone();
            // Two Oat Shakes and 20 days are chosen and left in this Phone's data folder for its
            // next run.
            phone.RunSignedIn(Then(TwoOatShakes, "menu action_next", "menu action_next", "pick activities_days_picker 20", "wait 4"));

            // This run starts without signing in, so its screens count from the start screen and
            // the sign-in was remembered.
            var again = phone.Run("tap activities_start_edibles", "tap activities_edibles_food", "menu action_next", "menu action_next");
            Assert.Contains("TextView view_productsummary_quantity#1 \"2\"", again[2]);
            Assert.Contains("NumberPicker activities_days_picker value=20", again[4]);

            var preferences = Path.Combine(phone.Data, "com.elvatec.edibles.DataHandler.json");
            // Lowers the stored Products and Settings versions to 0.0; they sit inside an escaped
            // JSON string, hence the backslashed quotes. If the text is not found, Replace changes
            // nothing and the Login check fails.
            File.WriteAllText(preferences, File.ReadAllText(preferences).Replace("\\\"Products\\\":1.0,\\\"Settings\\\":1.0", "\\\"Products\\\":0.0,\\\"Settings\\\":0.0"));
            Assert.StartsWith("== Login", phone.Run()[0]);
        }
    }
}
