using System.Data;
using System.IO;
using Prinotra.Ixmedor.Utilities.Csv;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    /// <summary>
    /// The SWIFT files of Data/, read the way the library's callers read them.
    /// </summary>
    internal static class TestData
    {
        public static string PathOf(string name)
        {
            return Path.Combine(System.AppContext.BaseDirectory, "Data", name);
        }

        public static DataTable Table(string name)
        {
            using (StreamReader reader = new StreamReader(PathOf(name)))
            {
                return Parser.Parse(reader);
            }
        }
    }
}
