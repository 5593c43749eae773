/*
 * Lists the income types a Form 592 can carry through ICaForm592.IncomeTypes, with the same three
 * constructors over the translatable-enum base as the other code lists.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class IncomeType592 : ATranslatableEnum
    {
        public IncomeType592(string name)
            : base(typeof(Values), name)
        {
        }

        public IncomeType592(Values value) : base(value){        }

        public IncomeType592()
            : base(typeof(Values), null)
        {
        }

        /// <summary>
        /// Numbering runs from Other at 1 to Trust at 6. IncomeType592B starts at 0 and adds
        /// ForeignPartner, so Estate is 3 here but 2 there, and values cannot be copied between the
        /// two enums by number.
        /// </summary>
        public enum Values
        {
            // Cannot use a zero value as it will conflict with translators 
            // that discriminate between 0 and NULL values. :(
            [Description("Other")] Other = 1,
            [Description("Domestic Partner")] DomesticPartner,
            [Description("Estate")] Estate,
            [Description("Independent Contractor")]
            IndependentContractor,
            [Description("Rent or Royalty")] RentOrRoyalty,
            [Description("Trust")] Trust
        }
    }
}
