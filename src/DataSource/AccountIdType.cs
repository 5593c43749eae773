/*
 * Defines the kinds of identification number an account can hold, used by IAccount.IdType. The
 * class passes Values to the translatable-enum base, either by a name string or by a Values
 * member, and numbering starts at 1.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class AccountIdType : ATranslatableEnum
    {
        public AccountIdType(string name) : base(typeof(Values), name) {}

        public AccountIdType(Values value) : base(value) {}

        public enum Values
        {
            [Description("Social Security Number")] Ssn = 1,
            [Description("California Corporation")] CaCorp = 2,
            [Description("FEIN")] Fein = 3,
            [Description("TPID")] Tpid = 4,
            [Description("Unknown")] Unknown = 5,
            [Description("None")] None = 6,
            [Description("ITIN")] Itin = 7,
            [Description("SOSL")] Sosl = 8
        }
    }
}
