/*
 * Describes one real estate sale record. It holds the parcel number and county, the property
 * address, the escrow number and closing date, the payment type, the withholding rate, the tax
 * withheld, and the seller and spouse accounts.
 */
using System;

namespace Prinotra.Ixmedor.DataSource
{
    public interface ICaForm593B : ITaxForm
    {
        string ParcelNumber { get; set; }
        CaCounty ParcelCounty { get; set; }
        string PropertyAddress { get; set; }
        string PropertyCity { get; set; }
        string EscrowNumber { get; set; }
        DateTime? ClosingDate { get; set; }
        RePaymentType PaymentType { get; set; }
        ReWithholdingRate WithholdingRate { get; set; }
        decimal TaxWithheld { get; set; }
        IAccount Seller { get; set; }
        IAccount Spouse { get; set; }
    }
}
