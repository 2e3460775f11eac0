/*
 * Describes a catalogue item with unit and total price figures, legal, image and text details, and
 * equality keyed on country, category, subcategory and item number. Equals, ==, != and GetHashCode
 * all use one joined string key, so products matching on those four parts count as one in sets and
 * dictionaries. BuildImagePath turns the item's subcategory country and category plus a chosen
 * image type into a relative asset path.
 */
using System;

namespace Edibles.Core.Models
{
    public class Product
    {
        /// <summary>
        /// Equality, hashing and image paths read Country and Category through this reference, so
        /// it must be set before any of them is called.
        /// </summary>
        public SubCategory SubCategory { get; set; }

        public int quantity { get; set; }
        public string category { get; set; }
        public string subcategory { get; set; }
        public string itemNo { get; set; }
        public string name { get; set; }
        public int qty { get; set; }
        public double pv { get; set; }
        public double pvTotal { get; set; }
        public double bv { get; set; }
        public double bvTotal { get; set; }
        public double cost { get; set; }
        public double costTotal { get; set; }
        public double retail { get; set; }
        public double retailTotal { get; set; }
        public string packaging { get; set; }
        public Legal legal { get; set; }
        public Image image { get; set; }
        public string ingredients { get; set; }
        public string nutrition { get; set; }

        public override bool Equals(object obj)
        {
            Product b = obj as Product;
            // Casting to object makes this a plain reference null check; using the overloaded ==
            // here would call back into Equals.
            if ((object)b == null)
                return false;

            // The four parts are joined into one string on each side and compared as a whole, so
            // both products need a non-null SubCategory.
            return (b.SubCategory.Country + b.category + b.subcategory + b.itemNo == this.SubCategory.Country + this.category + this.subcategory + this.itemNo);
        }

        public static bool operator ==(Product a, Product b)
        {
            // This covers both arguments being null and both being the same instance, before any
            // member is read.
            if (Object.ReferenceEquals(a, b))
                return true;

            // Only one side is null here, and a null product never equals a real one.
            if (((object)a == null) || ((object)b == null))
                return false;

            return a.Equals(b);
        }

        public static bool operator !=(Product a, Product b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Hashes the same joined key that Equals compares, so equal products always land in
            // the same hash bucket.
            return (this.SubCategory.Country + this.category + this.subcategory + this.itemNo).GetHashCode();
        }

        /// <summary>
        /// For example, Full with country "US", category "Snacks" and image.full "bar.png" gives
        /// "Product Images/US/Snacks/Full/bar.png"; the category comes from SubCategory, not from
        /// this product's own category field.
        /// </summary>
        public string BuildImagePath(ImageType imageType)
        {
            string slug;
            string filename;

            switch (imageType)
            {
                case ImageType.Full:
                    slug = "Full";
                    filename = this.image.full;

                    break;
                case ImageType.Nutrition:
                    slug = "Nutrition Information";
                    filename = this.image.nutrition;
                    break;
                // Thumb and any other enum value both fall through to the Thumbs folder and the
                // thumbnail filename.
                case ImageType.Thumb:
                default:
                    slug = "Thumbs";
                    filename = this.image.thumbnail;
                    break;
            }

            return string.Format("Product Images/{0}/{1}/{2}/{3}", this.SubCategory.Country, this.SubCategory.Category, slug, filename);
        }
    }

    public class Legal
    {
        public string name { get; set; }
        public string type { get; set; }
    }

    public class Image
    {
        public string full { get; set; }
        public string nutrition { get; set; }
        public string thumbnail { get; set; }
    }
}
