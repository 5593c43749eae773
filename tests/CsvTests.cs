/*
 * Tests that CSV text becomes a table of string columns named by the header line, with one row per
 * data line. Quoted commas, doubled quotes and short lines are covered. The same text, written to
 * a temporary file, feeds a CSV-backed factory that builds a PrimaryAccount from one of its rows.
 * An empty-table factory is checked for the exceptions it raises for a bad key, for an object that
 * does not exist and for writes. Missing is a business object whose constructor always throws, so
 * the test can see that exception reach the caller.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Prinotra.Ixmedor.DataSource.External;
using Prinotra.Ixmedor.DataSource.External.Swift592;
using Prinotra.Ixmedor.Utilities.Csv;
using Xunit;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    public class CsvTests
    {
        /// <summary>
        /// The 13-column header is followed by two data lines. The second data line has only 11
        /// fields, so it stops after Zip5. Its Address1 uses doubled quotes inside a quoted field.
        /// </summary>
        private const string Accounts =
            "IndividualOrOther,IdNumber,IdType,Name1Last,Name2First,MI,Address1,Address2,City,State,Zip5,Zip4,Country\n" +
            "O,123456789,FEIN,\"Acme Holdings, Inc.\",,,100 Main St,,Sacramento,CA,95814,,USA\n" +
            "I,111223333,SSN,Doe,Jane,Q,\"1 \"\"Elm\"\" St\",,Fresno,CA,93701\n";

        [Fact]
        public void ParseGivesHeaderColumnsAndOneRowPerLine()
        {
            DataTable table = Parser.Parse(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(Accounts))));

            Assert.Equal(13, table.Columns.Count);
            Assert.Equal("Name1Last", table.Columns[3].ColumnName);
            Assert.Equal(typeof(string), table.Columns[3].DataType);
            Assert.Equal(2, table.Rows.Count);
            // The comma inside the quotes stays part of the value and does not split the field.
            Assert.Equal("Acme Holdings, Inc.", table.Rows[0]["Name1Last"]);
            // Each doubled quote inside a quoted field reads back as one quote character.
            Assert.Equal("1 \"Elm\" St", table.Rows[1]["Address1"]);
            // The line without Country gives an empty string for that column, not a null.
            Assert.Equal("", table.Rows[1]["Country"]);
        }

        [Fact]
        public void CsvFactoryServesAnAccountFromTheFile()
        {
            // The file is deleted in the finally block, so it goes away even when an assertion
            // fails.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, Accounts);
                // Key 1 selects the second data line (Doe), so the key counts data rows from zero
                // and the header line is not counted.
                PrimaryAccount account = new CsvBusinessObjectFactory(path).Get<PrimaryAccount>(1);

                Assert.Equal("Doe", account.Line1LastName);
                // The text "SSN" in the file is read as the Ssn value and "CA" as the CA state.
                Assert.Equal(AccountIdType.Values.Ssn, account.IdType.Value);
                Assert.Equal(AccountUsState.Values.CA, account.State.Value);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TableFactoryReportsKeyAndExistenceErrors()
        {
            DataTableBusinessObjectFactory factory = new DataTableBusinessObjectFactory(new DataTable());

            // This factory rejects a string key with its own exception before any object is built.
            Assert.Throws<InvalidBusinessObjectKeyException>(() => factory.Get<PrimaryAccount>("1"));
            // The exception thrown by Missing's constructor arrives unchanged, whether the factory
            // is called directly or through the interface on the next line.
            Assert.Throws<BusinessObjectDoesNotExistException>(() => factory.Get<Missing>(7));
            Assert.Throws<BusinessObjectDoesNotExistException>(() => ((IBusinessObjectFactory)factory).Get<Missing>(7));
            // Any other failure of the object's constructor reaches the caller too.
            Assert.Throws<IndexOutOfRangeException>(() => ((IBusinessObjectFactory)factory).Get<CaForm592>(0));
            // This factory only reads: New and Commit both throw NotSupportedException.
            Assert.Throws<NotSupportedException>(() => factory.New<PrimaryAccount>());
            Assert.Throws<NotSupportedException>(() => factory.Commit());
        }

        /// <summary>
        /// A business object that no row holds.
        /// </summary>
        public class Missing : IBusinessObject
        {
            /// <summary>
            /// The constructor takes a table and an int key, the same arguments the factory passes,
            /// and throws every time, whatever row the key names.
            /// </summary>
            public Missing(DataTable dataTable, int key)
            {
                throw new BusinessObjectDoesNotExistException(typeof(Missing), key);
            }

            public void Save() { }
            public void Delete() { }
            public void Update() { }
            public void Clone(IBusinessObject businessObject) { }
        }
    }
}
