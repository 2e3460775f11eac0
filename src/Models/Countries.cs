/*
 * Declares the Countries enumeration with two members, US as 0 and CA as 1.
 */
namespace Edibles.Core.Models
{
    public enum Countries
    {
        US, CA
    }
}
