/*
 * Names the four quarters of a domestic form, each with a Description equal to its number, so the
 * text "1" to "4" corresponds to the members First to Fourth.
 */
using Prinotra.Ixmedor.Utilities.Enumeration;
using System.ComponentModel;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    /// <summary>
    /// The quarter of a domestic Ca Form 592.
    /// </summary>
    public class DomesticQuarter : ATranslatableEnum
    {
        public enum Values
        {
            [Description("1")]
            First = 1,

            [Description("2")]
            Second = 2,

            [Description("3")]
            Third = 3,

            [Description("4")]
            Fourth = 4
        }

        public DomesticQuarter(string name)
            : base(typeof(Values), name)
        { }

        public DomesticQuarter(Values value)
            : base(value)
        { }

        /// <summary>
        /// Passes a null name to the base, so no quarter is chosen.
        /// </summary>
        public DomesticQuarter()
            : base(typeof(Values), null)
        { }
    } //end DomesticQuarter
} //end Swift592
