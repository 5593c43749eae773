/*
 * An account of the internal NRWS records: the forms' account fields plus the record's key and the
 * balance recorded for a tax year.
 */
namespace Prinotra.Ixmedor.DataSource.Internal
{
    public interface IAccount : Prinotra.Ixmedor.DataSource.IAccount
    {
        /// <summary>
        /// The stored record's key; null for an account that is not stored.
        /// </summary>
        int? Key { get; }
        decimal TaxYearBalance(string taxYear);
    }
}
