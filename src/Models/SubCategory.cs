/*
 * Groups products under a named subcategory within a country and category, with a LoadOrder number
 * and its own product list. Equals, the operators and GetHashCode all use the joined Category,
 * Country and Name strings as one key.
 */
using System;
using System.Collections.Generic;

namespace Edibles.Core.Models
{
    public class SubCategory
    {
        public string Category { get; set; }
        public string Country { get; set; }
        public int LoadOrder { get; set; }
        public string Name { get; set; }
        public List<Product> Products { get; set; }

        public SubCategory()
        {
            // Creating the list here means a new subcategory can take products straight away with
            // Add.
            this.Products = new List<Product>();
        }

        #region Equality
        public override bool Equals(object obj)
        {
            SubCategory b = obj as SubCategory;
            // The object cast keeps this a reference null check instead of calling the overloaded
            // == again.
            if ((object)b == null)
                return false;

            return (b.Category + b.Country + b.Name == this.Category + this.Country + this.Name);
        }

        public static bool operator ==(SubCategory a, SubCategory b)
        {
            if (Object.ReferenceEquals(a, b))
                return true;

            if (((object)a == null) || ((object)b == null))
                return false;

            return a.Equals(b);
        }

        public static bool operator !=(SubCategory a, SubCategory b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Built from the same joined key as Equals, so subcategories that compare equal also
            // hash alike.
            return (this.Category + this.Country + this.Name).GetHashCode();
        }
        #endregion
    }
}
