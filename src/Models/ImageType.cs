/*
 * Declares three image kinds: Full is 0, Nutrition 1 and Thumb 2.
 */
namespace Edibles.Core.Models
{
    public enum ImageType
    {
        Full, Nutrition, Thumb
    }
}
