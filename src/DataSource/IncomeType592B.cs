/*
 * Lists the income types of a Form 592-B payee record, used by ICaForm592B.IncomeTypes, over the
 * translatable-enum base.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class IncomeType592B : ATranslatableEnum
    {
        public IncomeType592B(string name)
            : base(typeof(Values), name)
        {
        }

        public IncomeType592B(Values value) : base(value){        }

        public IncomeType592B()
            : base(typeof(Values), null)
        {
        }

        /// <summary>
        /// Numbering starts with Other at 0 and runs to Trust at 6. ForeignPartner, at 3, appears
        /// only in this list and pushes IndependentContractor to 4.
        /// </summary>
        public enum Values
        {
            [Description("Other")] Other = 0,
            [Description("Domestic Partner")] DomesticPartner,
            [Description("Estate")] Estate,
            [Description("Foreign Partner")] ForeignPartner,
            [Description("Independent Contractor")]
            IndependentContractor,
            [Description("Rent or Royalty")] RentOrRoyalty,
            [Description("Trust")] Trust
        }
    }
}
