/*
 * Lists the income types for a slip as a translatable enum with a description per member;
 * CaForm592B fills its list with Prinotra.Ixmedor.DataSource.IncomeType592B, which is a different
 * type from this one.
 */
using Prinotra.Ixmedor.Utilities.Enumeration;
using System.ComponentModel;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    /// <summary>
    /// The income types of a Ca Form 592B.
    /// </summary>
    public class IncomeType592B : ATranslatableEnum
    {
        public enum Values
        {
            [Description("Domestic Partner")]
            DomesticPartner = 2,

            /// <summary>
            /// Members without a number count on from the previous explicit value: ForeignPartner
            /// is 501 through Trust at 504, and BackupWithholding is -99, so inserting a member
            /// shifts the numbers of the members after it.
            /// </summary>
            [Description("Estate")]
            Estate = 500,

            [Description("Foreign Partner")]
            ForeignPartner,

            [Description("Independent Contractor")]
            IndependentContractor,

            [Description("Rent or Royalty")]
            RentOrRoyalty,

            [Description("Trust")]
            Trust,

            [Description("Entertainment")]
            Entertainment = -100,

            [Description("Backup Withholding")]
            BackupWithholding
        }

        public IncomeType592B(string name)
            : base(typeof(Values), name)
        { }

        public IncomeType592B(Values value)
            : base(value)
        { }

        public IncomeType592B()
            : base(typeof(Values), null)
        { }
    } //end IncomeType592B
} //end Swift592
