/*
 * Lists the kinds of payment a real estate withholding record is based on, used by
 * ICaForm593B.PaymentType, numbered from Boot at 1 to CashPoor at 6.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class RePaymentType : ATranslatableEnum
    {
        public RePaymentType(string name)
            : base(typeof(Values), name)
        {
        }

        public RePaymentType(Values value) : base(value){        }

        public RePaymentType()
            : base(typeof(Values), null)
        {
        }

        public enum Values
        {
            // Cannot use a zero value as it will conflict with translators 
            // that discriminate between 0 and NULL values. :(
            [Description("Boot")] Boot = 1,
            /// <summary>
            /// For this member and for SalePrice, the member name differs from the Description text
            /// ("Exchange" and "Sale"), so names and display text must not be treated as equal.
            /// </summary>
            [Description("Exchange")] FailedExchange,
            [Description("Installment")] Installment,
            [Description("NetGain")] NetGain,
            [Description("Sale")] SalePrice,
            [Description("Cash Poor")] CashPoor
        }
    }
}
