/*
 * Loads, holds and persists the product catalogue, settings and themes, and computes daily and
 * monthly volume and earnings figures from the selected product quantities. Load must run once
 * first. It reads the bundled and stored version numbers and builds the theme list. Then it loads
 * products and settings from shared preferences, falling back to bundled defaults when data is
 * missing, unreadable or older than the bundled version. The constructor subscribes to Product and
 * Settings messages and writes that data back three seconds after the last one. Every stored value
 * is a JSON string in one private preferences file, keyed by the property name.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using Edibles.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PubSub;

namespace Edibles.Core.Handlers
{
    /// <summary>
    /// Products, Settings and Themes stay null until Load runs, and most members dereference them,
    /// so Load has to be called before anything else.
    /// </summary>
    public class DataHandler
    {
        /// <summary>
        /// Versions recorded in preferences by the previous run; zero for both on a first run or
        /// when the stored value cannot be read.
        /// </summary>
        Versions storedVersions;
        /// <summary>
        /// Versions from the bundled versions.json; a value above the stored one forces that data
        /// set back to its defaults.
        /// </summary>
        Versions currentVersions;
        Context context;
        /// <summary>
        /// Pending delayed product save, replaced on each Product message so only the last of a
        /// burst of changes is written.
        /// </summary>
        IDisposable productThrottle;
        IDisposable settingThrottle;

		public Action HomeAction { get; set; }
        public bool IsStandalone { get; private set;}
        public List<Product> Products { get; set; }
        public JsonSerializerSettings SerializeSettings { get; set; }
		public Settings Settings { get; set; }
        public List<Theme> Themes { get; set; }
        public Drawable WindowBackground { get; private set; }

		public bool ShowWiaVideo { get; set; }

        public DataHandler(Context context, bool isStandalone)
        {
            this.context = context;
            this.IsStandalone = isStandalone;
            // Preserving references writes $id/$ref markers, so products sharing one SubCategory,
            // which lists them in turn, round-trip as shared instances; reads need the same
            // settings.
            this.SerializeSettings = new JsonSerializerSettings() { PreserveReferencesHandling = PreserveReferencesHandling.All, ReferenceLoopHandling= ReferenceLoopHandling.Serialize };

            this.Subscribe<Settings>(a =>
            {
                // Debounce: the pending save is cancelled before a new one is scheduled, so five
                // Settings messages within three seconds cause one SaveSettings three seconds
                // after the last. The save runs on a timer thread, not the publisher's thread.
                if(settingThrottle != null)
                {
                    settingThrottle.Dispose();
                    settingThrottle = null;
                }

                settingThrottle = TimeHandler.SetTimout(() =>
                   {
                       this.SaveSettings();
                   }, 3000);
            });

            // A language switch discards the catalogue and its quantities. Clearing the stored key
            // makes LoadProducts find nothing, so it rebuilds the catalogue from that language's
            // bundled file.
            this.Subscribe<Settings.LanguageChanged>(a=>
            {
                this.Products = null;
                this.RemoveProducts();
                this.LoadProducts();
            });

            // Same debounce as for Settings, triggered by any Product message.
            this.Subscribe<Product>(a=>
            {
                if(productThrottle != null)
                {
                    productThrottle.Dispose();
                    productThrottle = null;
                }

                productThrottle = TimeHandler.SetTimout(() =>
                {
                    this.SaveProducts();
                }, 3000); 
            });
        }

        /*
        Bonus Bracket
        < 100       0%
        100         300       3%
        300         600       6%
        600         1000      9%
        1000        1500      12%
        1500        2500      15%
        2500        4000      18%
        4000        6000      21%
        6000        7500      23% 
        > =7500     25%
        */
        public double BonusBracket(double pv)
        {
            // Thresholds are inclusive lower bounds checked from the top, so 300 gives 0.06 and
            // 299.99 gives 0.03. Values under 100, negatives and NaN (which fails every
            // comparison) give 0.
            if(pv >= 7500d)
                return 0.25d;
            else if(pv >= 6000d)
                return 0.23d;
            else if(pv >= 4000d)
                return 0.21d;
            else if(pv >= 2500d)
                return 0.18d;
            else if(pv >= 1500d)
                return 0.15d;
            else if(pv >= 1000d)
                return 0.12d;
            else if(pv >= 600d)
                return 0.09d;
            else if(pv >= 300d)
                return 0.06d;
            else if(pv >= 100d)
                return 0.03d;

            return 0d;
        }
        /// <summary>
        /// An argument of -1 means the stored setting is used, so -1 itself cannot be requested.
        /// Example with 30 days, daily PV 2 and BV 3, 4 customers, depth 4 and width 6: PV runs 60,
        /// 240, 300, leg 1500, total 60 + 240 + 1500 times 6 = 9300; BV runs 90, 360, 2250, total
        /// 13950. Earnings are 0.25 times 13950 = 3487.5, with no extra below 10000 PV, minus 0.15
        /// times 2250 times 6 = 2025, giving 1462.5 plus any retail markup.
        /// </summary>
        public MonthlyTotals CalculateMonthly(int customers = -1, int width = -1, int depth = -1)
        {
            customers = customers == -1 ? this.Settings.Customers : customers;
            width = width == -1 ? this.Settings.Width : width;
            depth = depth == -1 ? this.Settings.Depth : depth;

            // Per-customer monthly volume: one day of selected quantities times the configured day
            // count.
            double customerPV = this.DailyTotalPV() * this.Settings.Days;
            double customerBV = this.DailyTotalBV() * this.Settings.Days;

            //Days * Customers
            double recruitPV = customerPV * customers;
            double recruitBV = customerBV * customers;

            //Customer + Size of the downline
            double monthlyPV = customerPV + recruitPV;
            double monthlyBV = customerBV + recruitBV;

            //Carreer Volume
            double deepPV = (monthlyPV * depth) + monthlyPV;
            // A leg counts the monthly volume once for its top plus once per depth level, which is
            // monthly times (depth + 1).
            double deepBV = (monthlyBV * depth) + monthlyBV;

            //Customer Purchases + Total In Recruited Orgs
            double totalPV = customerPV + recruitPV + (deepPV * width);
            double totalBV = customerBV + recruitBV + (deepBV * width);

            // The bracket of one leg's volume sets the bonus per leg, which is later subtracted
            // once per leg; the bracket of the total volume sets gross earnings.
            double toObtainBonusVolume = BonusBracket(deepPV);
            double bonus = toObtainBonusVolume * deepBV;

            double otherSalesBonus = BonusBracket(totalPV);
            double earnings = otherSalesBonus * totalBV;

            double extraBV = 0D;

            // The steps add up and the comparisons are strict: above 15000 PV all three apply,
            // adding 6% of total BV, while exactly 10000 adds nothing.
            if (totalPV > 10000)
                extraBV += totalBV * .01D;
            if (totalPV > 12500)
                extraBV += totalBV * .02D;
            if (totalPV > 15000)
                extraBV += totalBV * .03D;

            earnings += extraBV;

            double recruitMarkup = 0D;

            // The markup is the retail-minus-IBO daily cost difference for every customer over the
            // configured days. It is added whenever retail prices are shown or selected.
            if ((this.Settings.ShowRetailMarkup || this.Settings.PriceType == PriceTypes.Retail))
                recruitMarkup = (this.Settings.Days * customers) * (this.DailyTotalCost(PriceTypes.Retail) - this.DailyTotalCost(PriceTypes.IBO));

            earnings += recruitMarkup;

            // Applied last, after the extras and markup have been added.
            earnings -= (bonus * width);

            // Only earnings, one leg's PV and the total PV are returned; the BV figures stay
            // internal.
            return new MonthlyTotals() { Earnings = earnings, LegPV = deepPV, PV = totalPV };
        }

        public void ChangeTheme(Theme theme)
        {
            // Saves settings and products at once instead of waiting for the delayed saves.
            this.Settings.SelectedTheme = theme;
            this.Save();

            // WindowBackground is only ever assigned a BitmapDrawable, so this cast holds.
            // Clearing it is required because UpdateWindowBackground does nothing while a
            // background exists.
            if (this.WindowBackground != null)
            {
                (this.WindowBackground as BitmapDrawable).Bitmap.Dispose();
                this.WindowBackground = null;
            }

            this.UpdateWindowBackground();

            // Published after the new background is in place, so Theme subscribers can read it.
            this.Publish<Theme>(this.Settings.SelectedTheme);
        }
        public double DailyTotalBV()
        {
            // Sums quantity times the per-unit value over SelectedProducts, so only products of
            // the current country with a quantity count; an empty selection gives 0.
            return this.SelectedProducts().Sum(a => a.quantity * a.bv);
        }
        public double DailyTotalCost()
        {
            return this.DailyTotalCost(this.Settings.PriceType);
        }
        public double DailyTotalCost(PriceTypes priceType)
        {
            // IBO uses the member cost; every other price type uses the retail price.
            return this.SelectedProducts().Sum(a => a.quantity * (priceType == PriceTypes.IBO ? a.cost : a.retail));
        }
        public double DailyTotalPV()
        {
            return this.SelectedProducts().Sum(a => a.quantity * a.pv);
        }

        public Bitmap GetBitmapFromAssetPath(string path)
        {
            using (var stream = this.context.Assets.Open(path))
            {
                var image = BitmapFactory.DecodeStream(stream);
                // Density 0 marks the bitmap as having no density, so Android draws it without
                // density scaling. The caller owns the bitmap. A missing asset throws here, unlike
                // in the async variant.
                image.Density = 0;
                return image;
            }
        }

        /// <summary>
        /// The extension is appended to path, so pass the path without it. Any failure to open or
        /// decode is logged and returns null, so callers must check the result.
        /// </summary>
        public async Task<Bitmap> GetBitmapFromAssetPathAsync(string path, string ext = ".png")
        {
            try
            {
                using (var stream = this.context.Assets.Open(path + ext))
                {
                    var image = await BitmapFactory.DecodeStreamAsync(stream);
                    image.Density = 0;
                    return image;
                }
            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return null;
        }
        public void Load()
        {
            // Order matters. Versions must be known before products and settings compare them, and
            // themes must exist before DefaultSettings takes the first. Products load while
            // Settings is still null, which selects the English file. Stored versions are
            // overwritten only after both data sets are upgraded.
            this.LoadVersions();
            this.LoadThemes();
            this.LoadProducts();
            this.LoadSettings();
            this.SaveVersions();
        }
        public void ResetProducts()
        {
            // Only products that have a quantity are zeroed and published, and each publish
            // restarts the delayed product save.
            this.Products.ForEach(a =>
            {
                if (a.quantity > 0)
                {
                    a.quantity = 0;
                    this.Publish<Product>(a);
                }
            });

            // Also signals Settings subscribers, whose handler restarts the delayed settings save.
            this.Publish<Settings>();
        }
        public void Save()
        {
            this.SaveSettings();
            this.SaveProducts();
        }
        public IEnumerable<Product> SelectedProducts()
        {
            // The product's top-level country key from the catalogue JSON must equal the selected
            // country's enum name, such as US.
            return this.Products.Where(a => a.quantity > 0 && a.SubCategory.Country == this.Settings.Country.ToString());
        }
        public void StartOver()
        {
            // Only quantities, the calculation inputs and the disclosure flag return to defaults;
            // country, language, price type and theme are kept.
            this.ResetProducts();
            var defaults = this.DefaultSettings();

            this.Settings.Customers = defaults.Customers;
            this.Settings.Days = defaults.Days;
            this.Settings.Depth = defaults.Depth;
            this.Settings.HasShownPVDisclosure = defaults.HasShownPVDisclosure;
            this.Settings.Width = defaults.Width;

            this.Publish<Settings>();
        }

        public void UpdateWindowBackground()
        {
            // Decodes only when no background is cached. A caller that needs a new image must
            // dispose and clear the old one first, as ChangeTheme does.
            if (this.WindowBackground == null)
            {
                var image = this.GetBitmapFromAssetPath(this.Settings.SelectedTheme.BackgroundPath);
                var bitmap = new BitmapDrawable(image);
                // Fills the width and clips vertically instead of stretching the image to the
                // window height.
                bitmap.Gravity = Android.Views.GravityFlags.ClipVertical | Android.Views.GravityFlags.FillHorizontal;

                this.WindowBackground = bitmap;
            }
        }
        List<Product> DefaultProducts()
        {
            var file = "products.json";

			// A code such as "DE" selects products-de.json, and "en" in any case selects
			// products.json. A missing language also selects products.json, as happens during the
			// first Load.
			if (this.Settings != null && !string.IsNullOrWhiteSpace(this.Settings.Language))
                file = this.Settings.Language.ToLower() == "en" ? file : "products-" + this.Settings.Language.ToLower() + ".json";

            using (Stream stream = this.context.Assets.Open(file))
            {
                // Expected shape: a country object, then a category object, then a subcategory
                // object, then an array of product objects. The property names at each level
                // become the Country, Category and Name values.
                JObject o = JObject.Parse(new StreamReader(stream, Encoding.UTF8).ReadToEnd());
                List<Product> products = new List<Product>();
                // LoadOrder counts subcategories across the whole file, not per country, so it
                // keeps the file order.
                int load = 0;

                foreach (JProperty country in o.Children())
                {
                    foreach (JProperty category in country.Value)
                    {
                        foreach (JProperty subCategory in category.Value)
                        {
                            SubCategory sc = new SubCategory() { Category = category.Name, Country = country.Name, LoadOrder = load, Name = subCategory.Name };
                            foreach (JObject product in subCategory.Value)
                            {
                                Product model = product.ToObject<Product>();
                                model.quantity = 0;
                                model.category = category.Name;
                                model.subcategory = subCategory.Name;
                                model.SubCategory = sc;

                                model.name = model.name.Trim();

                                // Catalogue values are totals for the pack, and per-unit figures
                                // divide them by qty, so a bvTotal of 12 with qty 4 gives a bv of
                                // 3.
                                model.bv = model.bvTotal / model.qty;
                                model.cost = model.costTotal / model.qty;
                                model.pv = model.pvTotal / model.qty;
                                model.retail = model.retailTotal / model.qty;

                                // Product and SubCategory refer to each other, which is why the
                                // serializer preserves references.
                                sc.Products.Add(model);
                                products.Add(model);
                            }

                            load++;
                        }
                    }
                }

                return products;
            }
        }
        Settings DefaultSettings()
        {
            return new Settings()
            {
                Country = Countries.US,
                Customers = 4,
                Days = 30,
                Depth = 4,
				IsIBOTraining = false,
                Language = "en",
                PriceType = PriceTypes.IBO,
                ShowPV = true,
                ShowRetailMarkup = true,
                SelectedTheme = this.Themes.First(),
                Width = 6,
                LoginSuccessful = false
            };
        }
        public void LoadProducts()
        {
            try
            {
                // A missing key yields null. A null result, unreadable JSON or a bundled product
                // version above the stored one replaces the catalogue with bundled defaults,
                // losing quantities, and writes it back at once.
                var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Private);
                this.Products = JsonConvert.DeserializeObject<List<Product>>(sp.GetString(nameof(Products), null), this.SerializeSettings);

                if (this.Products == null || this.currentVersions.Products > this.storedVersions.Products)
                {
                    this.Products = this.DefaultProducts();
                    this.SaveProducts();
                }
            }
            catch
            {
                this.Products = this.DefaultProducts();
                this.SaveProducts();
            }
        }

        void LoadSettings()
        {
            try
            {
                var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Private);
                this.Settings = JsonConvert.DeserializeObject<Settings>(sp.GetString(nameof(Settings), null), this.SerializeSettings);

                // Same rules as for products: settings reset to DefaultSettings when absent,
                // unreadable or outdated by the bundled settings version.
                if (this.Settings == null || this.currentVersions.Settings > this.storedVersions.Settings)
                {
                    this.Settings = this.DefaultSettings();
                    this.SaveSettings();
                }
            }
            catch
            {
                this.Settings = this.DefaultSettings();
                this.SaveSettings();
            }
        }

        void LoadThemes()
        {
            // Fixed list whose first entry is the default theme; each BackgroundPath is an asset
            // decoded by UpdateWindowBackground.
            this.Themes = new List<Theme>()
            {
                new Theme()
                {
                    AccentColor = new Color(13, 113, 201),
                    BackgroundPath = "Theme/image_blue.jpg",
                    Name = "Theme.Edibles.Blue",
                    Thumb = Resource.Drawable.theme_thumb_blue,
                    XPath = "Theme/image_blue_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(76, 70, 45),
                    BackgroundPath = "Theme/image_chocolate.jpg",
                    Name = "Theme.Edibles.Chocolate",
                    Thumb = Resource.Drawable.theme_thumb_chocolate,
                    XPath = "Theme/image_chocolate_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(37, 128, 94),
                    BackgroundPath = "Theme/image_emerald.jpg",
                    Name = "Theme.Edibles.Emerald",
                    Thumb = Resource.Drawable.theme_thumb_emerald,
                    XPath = "Theme/image_emerald_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(23, 159, 32),
                    BackgroundPath = "Theme/image_green.jpg",
                    Name = "Theme.Edibles.Green",
                    Thumb = Resource.Drawable.theme_thumb_green,
                    XPath = "Theme/image_green_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(226, 75, 19),
                    BackgroundPath = "Theme/image_orange.jpg",
                    Name = "Theme.Edibles.Orange",
                    Thumb = Resource.Drawable.theme_thumb_orange,
                    XPath = "Theme/image_orange_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(251, 66, 232),
                    BackgroundPath = "Theme/image_pink.jpg",
                    Name = "Theme.Edibles.Pink",
                    Thumb = Resource.Drawable.theme_thumb_pink,
                    XPath = "Theme/image_pink_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(132, 0, 209),
                    BackgroundPath = "Theme/image_purple.jpg",
                    Name = "Theme.Edibles.Purple",
                    Thumb = Resource.Drawable.theme_thumb_purple,
                    XPath = "Theme/image_purple_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(247, 0, 17),
                    BackgroundPath = "Theme/image_red.jpg",
                    Name = "Theme.Edibles.Red",
                    Thumb = Resource.Drawable.theme_thumb_red,
                    XPath = "Theme/image_red_x.png"
                },
                new Theme()
                {
                    AccentColor = new Color(63, 68, 70),
                    BackgroundPath = "Theme/image_smoke.jpg",
                    Name = "Theme.Edibles.Smoke",
                    Thumb = Resource.Drawable.theme_thumb_smoke,
                    XPath = "Theme/image_smoke_x.png"
                }
            };
        }

        void LoadVersions()
        {
            using (Stream stream = this.context.Assets.Open("versions.json"))
            {
                // This read is outside the try, so a missing or malformed bundled file aborts
                // Load.
                this.currentVersions = JsonConvert.DeserializeObject<Versions>(new StreamReader(stream, Encoding.UTF7).ReadToEnd(), this.SerializeSettings);
            }

            try
            {
                var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Private);
                this.storedVersions = JsonConvert.DeserializeObject<Versions>(sp.GetString(nameof(Versions), null));

                // A first run has nothing stored, so zero versions are recorded and any positive
                // bundled version counts as newer.
                if (this.storedVersions == null)
                {
                    this.storedVersions = new Versions() { Products = 0D, Settings = 0D };
                    this.SaveVersions();
                }
            }
            catch
            {
                this.storedVersions = new Versions() { Products = 0D, Settings = 0D };
                this.SaveVersions();
            }
        }
        public void RemoveProducts()
        {
            // Apply writes to disk in the background but updates the in-memory preferences at
            // once, so a read straight after sees the key gone.
            var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Append);
            var editor = sp.Edit();
            editor.Remove(nameof(Products));
            editor.Apply();
        }

        void SaveProducts()
        {
            var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Append);
            var editor = sp.Edit();
            editor.Remove(nameof(Products));
            // Serializes the whole catalogue including quantities, so any product change rewrites
            // all of it.
            editor.PutString(nameof(Products), JsonConvert.SerializeObject(this.Products, this.SerializeSettings));
            editor.Apply();
        }

        void SaveSettings()
        {
            var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Append);
            var editor = sp.Edit();
            editor.Remove(nameof(Settings));
            editor.PutString(nameof(Settings), JsonConvert.SerializeObject(this.Settings, this.SerializeSettings));
            editor.Apply();
        }

        void SaveVersions()
        {
            var sp = this.context.GetSharedPreferences("com.elvatec.edibles.DataHandler", FileCreationMode.Append);
            var editor = sp.Edit();
            editor.Remove(nameof(Versions));
            // Records the bundled versions as the stored ones, so the next start sees no upgrade
            // unless the bundled file changes again.
            editor.PutString(nameof(Versions), JsonConvert.SerializeObject(this.currentVersions, this.SerializeSettings));
            editor.Apply();
        }
    }
}
