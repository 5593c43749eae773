/*
 * Defines the fixed set of withholding rates as a translatable enumeration. Each value carries a
 * Description attribute text, and an instance can be built from a value, from its name, or blank.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public class WithholdingRate : ATranslatableEnum
    {
        /// <summary>
        /// The numbers run from 1 to 7 with no zero member. Reduced carries a word rather than a
        /// number as its description, and the blank constructor passes null as the name.
        /// </summary>
        public enum Values
        {
            [DescriptionAttribute(".0333")]TotalSalesPrice = 1,
            [DescriptionAttribute(".0884")]Corporation = 2,
            [DescriptionAttribute(".1084")]BankAndFinancialCorp = 3,
            [DescriptionAttribute("Reduced")]Reduced = 4,
            [DescriptionAttribute(".123")]IndividualsAndNonCaPartnerships2015 = 5,
            [DescriptionAttribute(".138")]Scorporation2015 = 6,
            [DescriptionAttribute(".158")]FinancialSCorporation2015 = 7,
        }

        /// <summary>
        /// Instantiates Withholding Rate based on name being passed in.
        /// </summary>
        /// <param name="name">Name of enum to instantiate.</param>
        public WithholdingRate(string name) : base(typeof(WithholdingRate.Values), name) { }

        /// <summary>
        /// Instantiates Withholding Rate based on enum value being passed in.
        /// </summary>
        /// <param name="value">Enum value to instantiate.</param>
        public WithholdingRate(WithholdingRate.Values value) : base(value) { }

        /// <summary>
        /// Instantiates Withholding Rate to blank.
        /// </summary>
        public WithholdingRate() : base(typeof(WithholdingRate.Values), null) { }
    }
}
