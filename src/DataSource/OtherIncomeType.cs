/*
 * Lists the categories held by the OtherIncomeType property of both the 592 and 592-B form
 * interfaces, wrapped in the translatable-enum base.
 */
using System.ComponentModel;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource
{
    public class OtherIncomeType : ATranslatableEnum
    {
        public OtherIncomeType(string name)
            : base(typeof(Values), name)
        {
        }

        public OtherIncomeType(Values value) : base(value) {}

        public OtherIncomeType()
            : base(typeof(Values), null)
        {
        }

        /// <summary>
        /// Classicals takes 0 and the rest count up to BackupWithholding at 10. Starting at 0 makes
        /// Classicals the enum default, unlike the 1-based IncomeType592.
        /// </summary>
        public enum Values
        {
            [Description("Classicals")] Classicals = 0,
            [Description("Fairs")] Fairs,
            [Description("Game Shows")] GameShows,
            [Description("Horse Racing")] HorseRacing,
            [Description("Independent Contractor")] IndependentContractor,
            [Description("Performers")] Performers,
            [Description("Plays")] Plays,
            [Description("Sports")] Sports,
            [Description("Universities")] Universities,
            [Description("Entertainment")] Entertainment,
            [Description("Backup Withholding")] BackupWithholding
        }
    }
}
