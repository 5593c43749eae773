/*
 * Lists the state and territory codes an account address can use through IAccount.State. These
 * include the armed-forces codes AA, AE and AP and territories such as GU, PR and VI. The class
 * passes Values to the translatable-enum base, either by name or by member, and each member's
 * Description gives its upper-case display name. Members are ordered by their two-letter code, not
 * by the full name, and are numbered from 0 without gaps.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class AccountUsState : ATranslatableEnum
    {
        /// <summary>
        /// Hands the enum type and the string to the base class to resolve into a member; use this
        /// form when only text is at hand.
        /// </summary>
        public AccountUsState(string name) : base(typeof(Values), name) { }

        /// <summary>
        /// Passes the member to the shared base as a System.Enum, so the base can take any enum
        /// type; it learns the enum type from the value itself.
        /// </summary>
        public AccountUsState(Values value) : base(value) { }

        /// <summary>
        /// Values run from 0 to 61. Because AA is 0, it is also default(Values), so an unset field
        /// of this enum type reads as ARMED FORCES AMERICAS rather than as an empty state.
        /// </summary>
        public enum Values
        {
            [Description("ARMED FORCES AMERICAS")]
            AA = 0,
            [Description("ARMED FORCES EUROPE")]
            AE = 1,
            [Description("ALASKA")]
            AK = 2,
            [Description("ALABAMA")]
            AL = 3,
            [Description("ARMED FORCES PACIFIC")]
            AP = 4,
            [Description("ARKANSAS")]
            AR = 5,
            [Description("AMERICAN SAMOA")]
            AS = 6,
            [Description("ARIZONA")]
            AZ = 7,
            [Description("CALIFORNIA")]
            CA = 8,
            [Description("COLORADO")]
            CO = 9,
            [Description("CONNECTICUT")]
            CT = 10,
            [Description("DISTRICT OF COLUMBIA")]
            DC = 11,
            [Description("DELAWARE")]
            DE = 12,
            [Description("FLORIDA")]
            FL = 13,
            [Description("FED STATES OF MICRONESIA")]
            FM = 14,
            [Description("GEORGIA")]
            GA = 15,
            [Description("GUAM")]
            GU = 16,
            [Description("HAWAII")]
            HI = 17,
            /// <summary>
            /// Sorting by code puts IOWA (IA, 18) before IDAHO (ID, 19) and ILLINOIS (IL, 20), so
            /// the numbers follow code order, not the alphabetical order of state names.
            /// </summary>
            [Description("IOWA")]
            IA = 18,
            [Description("IDAHO")]
            ID = 19,
            [Description("ILLINOIS")]
            IL = 20,
            [Description("INDIANA")]
            IN = 21,
            [Description("KANSAS")]
            KS = 22,
            [Description("KENTUCKY")]
            KY = 23,
            [Description("LOUISIANA")]
            LA = 24,
            [Description("MASSACHUSETTS")]
            MA = 25,
            [Description("MARYLAND")]
            MD = 26,
            [Description("MAINE")]
            ME = 27,
            [Description("MARSHALL ISLANDS")]
            MH = 28,
            [Description("MICHIGAN")]
            MI = 29,
            [Description("MINNESOTA")]
            MN = 30,
            [Description("MISSOURI")]
            MO = 31,
            [Description("NORTHERN MARIANA ISLANDS")]
            MP = 32,
            [Description("MISSISSIPPI")]
            MS = 33,
            [Description("MONTANA")]
            MT = 34,
            [Description("NORTH CAROLINA")]
            NC = 35,
            [Description("NORTH DAKOTA")]
            ND = 36,
            [Description("NEBRASKA")]
            NE = 37,
            [Description("NEW HAMPSHIRE")]
            NH = 38,
            [Description("NEW JERSEY")]
            NJ = 39,
            [Description("NEW MEXICO")]
            NM = 40,
            [Description("NEVADA")]
            NV = 41,
            [Description("NEW YORK")]
            NY = 42,
            [Description("OHIO")]
            OH = 43,
            [Description("OKLAHOMA")]
            OK = 44,
            [Description("OREGON")]
            OR = 45,
            [Description("PENNSYLVANIA")]
            PA = 46,
            [Description("PUERTO RICO")]
            PR = 47,
            [Description("PALAU")]
            PW = 48,
            [Description("RHODE ISLAND")]
            RI = 49,
            [Description("SOUTH CAROLINA")]
            SC = 50,
            [Description("SOUTH DAKOTA")]
            SD = 51,
            [Description("TENNESSEE")]
            TN = 52,
            [Description("TEXAS")]
            TX = 53,
            [Description("UTAH")]
            UT = 54,
            [Description("VIRGINIA")]
            VA = 55,
            [Description("VIRGIN ISLANDS")]
            VI = 56,
            [Description("VERMONT")]
            VT = 57,
            [Description("WASHINGTON")]
            WA = 58,
            [Description("WISCONSIN")]
            WI = 59,
            [Description("WEST VIRGINIA")]
            WV = 60,
            /// <summary>
            /// WY is the last member, at 61. Inserting a code in its alphabetical place would shift
            /// the number of every member after it.
            /// </summary>
            [Description("WYOMING")]
            WY = 61
        }
    }
}
