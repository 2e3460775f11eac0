/*
 * Holds two version numbers, for products and settings, as doubles.
 */
namespace Edibles.Core.Models
{
    public class Versions
    {
        public double Products { get; set; }
        public double Settings { get; set; }

        public Versions()
        {
        }
    }
}
