/*
 * Describes a taxpayer or agent account. It holds an ID number with its AccountIdType, a name
 * split across two lines plus a middle initial, and a postal address with an AccountUsState and a
 * ZIP code split into two parts.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface IAccount : IBusinessObject
    {
        string IdNumber { get; set; }
        AccountIdType IdType { get; set; }
        string IndividualOrOther { get; set; }
        string Line1LastName { get; set; }
        string Line2FirstName { get; set; }
        string MiddleInitial { get; set; }
        string AddressLine1 { get; set; }
        string AddressLine2 { get; set; }
        string City { get; set; }
        AccountUsState State { get; set; }
        string Zip5 { get; set; }
        string Zip4 { get; set; }
        string Country { get; set; }
    }
}
