/*
 * Declares two price kinds: IBO is 0 and Retail is 1.
 */
namespace Edibles.Core.Models
{
    public enum PriceTypes
    {
        IBO, Retail
    }
}
