/*
 * Lists the withholding rates a real estate withholding record can use through
 * ICaForm593B.WithholdingRate. Each Description holds the rate's text, and Reduced is the one
 * non-numeric choice.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class ReWithholdingRate : ATranslatableEnum
    {
        public ReWithholdingRate(string name)
            : base(typeof(Values), name)
        {
        }

        public ReWithholdingRate(Values value) : base(value){        }

        public ReWithholdingRate()
            : base(typeof(Values), null)
        {
        }

        /// <summary>
        /// The implicit numbers run from 1 to 6. BankAndFinancialCorp is then pinned at 8, so no
        /// member has 7, and SCorporations2009, FinancialSCorporation2009 and Reduced become 9, 10
        /// and 11; the 2015 rates follow at 12 to 14.
        /// </summary>
        public enum Values
        {
            // Cannot use a zero value as it will conflict with translators 
            // that discriminate between 0 and NULL values. :(
            [Description(".015")] SCorporation = 1,
            [Description(".0333")] TotalSalesPrice,
            [Description(".035")] FinancialSCorporation,
            [Description(".0884")] Corporation,
            [Description(".093")] Individual,
            [Description(".0955")] IndividualsAndNonCaPartnerships,
            [Description(".1084")] BankAndFinancialCorp = 8,
            [Description(".1105")] SCorporations2009,
            [Description(".1305")] FinancialSCorporation2009,
            [Description("Reduced")] Reduced,
            [Description(".123")] IndividualsAndNonCaPartnerships2015,
            [Description(".138")] Scorporation2015,
            [Description(".158")] FinancialSCorporation2015
        }
    }
}
