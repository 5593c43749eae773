/*
 * Gives typed read and write access to one row of a DataTable that holds a buyer's business and
 * personal names, IDs, address, phone, spouse details and promissory-note terms. Every property
 * uses the same table reference and the row index captured at construction. Writes therefore land
 * directly in that row, and any other view over the same row sees them. Text properties return the
 * cell's ToString result, so a DBNull cell reads as an empty string. ID types are rebuilt through
 * AccountIdType, the state through AccountUsState, and the note amounts and rate are parsed as
 * decimals on every read.
 */
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    /// <summary>
    /// Holds no values of its own: each get re-reads the cell, so a change made straight to the
    /// table after construction shows up on the next read.
    /// </summary>
    public class BuyerAccount
    {
        /// <summary>
        /// Column names in the table; the table must contain every column a property touches, or
        /// the DataRow indexer throws when that property is read or written.
        /// </summary>
        public const string COL_SWIFT_BUYER_BUS_NAME = "Buyer Business Name";
        public const string COL_SWIFT_BUYER_FIRST_NAME = "Buyer First Name";
        public const string COL_SWIFT_BUYER_MI = "Buyer MI";
        public const string COL_SWIFT_BUYER_LAST_NAME = "Buyer Last Name";
        public const string COL_SWIFT_BUYER_ID_TYPE = "Buyer ID Type";
        public const string COL_SWIFT_BUYER_ID = "Buyer ID Number";
        public const string COL_SWIFT_BUYER_BUS_ID_TYPE = "Buyer BUS ID Type";
        public const string COL_SWIFT_BUYER_BUS_ID = "Buyer BUS ID Number";
        public const string COL_SWIFT_BUYER_ADDRESS1 = "Buyer Address";
        public const string COL_SWIFT_BUYER_ADDRESS2 = "Buyer Address2";
        public const string COL_SWIFT_BUYER_CITY = "Buyer City";
        public const string COL_SWIFT_BUYER_STATE = "Buyer State";
        public const string COL_SWIFT_BUYER_ZIP = "Buyer ZIP";
        public const string COL_SWIFT_BUYER_COUNTRY = "Buyer Country";
        public const string COL_SWIFT_BUYER_PHONE = "Buyer Phone";
        /// <summary>
        /// The spouse columns sit in the buyer's own row, so the buyer view reads them directly
        /// instead of through a separate spouse object.
        /// </summary>
        public const string COL_SWIFT_BUYER_SPOUSE_FIRST_NAME = "Buyer Spouse First Name";
        public const string COL_SWIFT_BUYER_SPOUSE_MI = "Buyer Spouse MI";
        public const string COL_SWIFT_BUYER_SPOUSE_LAST_NAME = "Buyer Spouse Last Name";
        public const string COL_SWIFT_BUYER_SPOUSE_ID_TYPE = "Buyer Spouse ID Type";
        public const string COL_SWIFT_BUYER_SPOUSE_ID = "Buyer Spouse ID Number";
        /// <summary>
        /// The three numeric note columns are read back with decimal.Parse, so they must hold text
        /// that parses as a decimal in the current culture.
        /// </summary>
        public const string COL_SWIFT_PROMISSORY_NOTE_AMT = "Promissory Note Amt";
        public const string COL_SWIFT_INSTALLMENT_AMT = "Installment Amt";
        public const string COL_SWIFT_INTEREST_RATE = "Interest Rate";
        public const string COL_SWIFT_REPAYMENT_PERIOD = "RePayment Period";
        /// <summary>
        /// A reference to the caller's table, not a copy, so setters change the caller's data.
        /// </summary>
        private DataTable _SwiftDataTable;
        /// <summary>
        /// A zero-based position in Rows, not a primary-key value; it is used as an index on every
        /// access.
        /// </summary>
        private int _Row;

        /// <summary>
        /// Neither argument is checked here. A key outside 0 to Rows.Count-1 constructs fine and
        /// fails with IndexOutOfRangeException only on the first get or set; for example, key 3 on
        /// a two-row table.
        /// </summary>
        public BuyerAccount(DataTable dataTable, int key)
        {
            _SwiftDataTable = dataTable;
            _Row = key;
        }
        public string BuyerBusName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_NAME].ToString(); }
        }
        public string BuyerFirstName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_FIRST_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_FIRST_NAME].ToString(); }
        }
        public string BuyerMI
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_MI] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_MI].ToString(); }
        }
        public string BuyerLastName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_LAST_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_LAST_NAME].ToString(); }
        }
        /// <summary>
        /// The setter stores the given object in the cell as is; the getter reads the cell's text
        /// and hands it to AccountIdType's constructor.
        /// </summary>
        public AccountIdType BuyerIdType
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ID_TYPE] = value; }
            get
            {
                try
                {
                    return new AccountIdType(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ID_TYPE].ToString());
                }
                catch
                {
                    // The bare catch replaces any failure of that constructor with a
                    // BusinessObjectIntegrityException that names the cell text, and the original
                    // exception is not kept. A DBNull cell reaches the constructor as an empty
                    // string.
                    throw new BusinessObjectIntegrityException(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ID_TYPE].ToString() + " is an invalid Id Type");
                }
            }
        }
        public string BuyerIdNumber
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ID] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ID].ToString(); }
        }
        /// <summary>
        /// Same pattern as BuyerIdType, applied to the business ID-type column.
        /// </summary>
        public AccountIdType BuyerBusIdType
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_ID_TYPE] = value; }
            get
            {
                try
                {
                    return new AccountIdType(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_ID_TYPE].ToString());
                }
                catch
                {
                    throw new BusinessObjectIntegrityException(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_ID_TYPE].ToString() + " is an invalid Id Type");
                }
            }
        }
        public string BuyerBusIdNumber
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_ID] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_BUS_ID].ToString(); }
        }
        public string BuyerAddressLine1
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ADDRESS1] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ADDRESS1].ToString(); }
        }
        public string BuyerAddressLine2
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ADDRESS2] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ADDRESS2].ToString(); }
        }
        public string BuyerCity
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_CITY] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_CITY].ToString(); }
        }
        public AccountUsState BuyerState
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_STATE] = value; }
            get 
            {
                // Empty cell text gives null, which covers both an empty string and DBNull. Any
                // other text goes to AccountUsState, and unlike the ID types, a failure there is
                // not wrapped and reaches the caller unchanged.
                if (_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_STATE].ToString() == "" || _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_STATE] == null) return null;
                return new AccountUsState(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_STATE].ToString());
            }
        }
        public string BuyerZip
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ZIP] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_ZIP].ToString(); }
        }
        public string BuyerCountry
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_COUNTRY] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_COUNTRY].ToString(); }
        }
        public string BuyerPhone
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_PHONE] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_PHONE].ToString(); }
        }
        public string BuyerSpouseFirstName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_FIRST_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_FIRST_NAME].ToString(); }
        }
        public string BuyerSpouseMI
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_MI] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_MI].ToString(); }
        }
        public string BuyerSpouseLastName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_LAST_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_LAST_NAME].ToString(); }
        }
        /// <summary>
        /// Same wrap-on-failure rule as BuyerIdType, applied to the spouse ID-type column of the
        /// buyer's row.
        /// </summary>
        public AccountIdType BuyerSpouseIdType
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_ID_TYPE] = value; }
            get
            {
                try
                {
                    return new AccountIdType(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_ID_TYPE].ToString());
                }
                catch
                {
                    throw new BusinessObjectIntegrityException(_SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_ID_TYPE].ToString() + " is an invalid Id Type");
                }
            }
        }
        public string BuyerSpouseIdNumber
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_ID] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_BUYER_SPOUSE_ID].ToString(); }
        }
        public decimal  PromissoryNoteAmt
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PROMISSORY_NOTE_AMT] = value; }
            // Parsed on every read. An empty or DBNull cell gives empty text, and decimal.Parse
            // then throws FormatException. A cell holding 125000.50 reads back as 125000.50m.
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_PROMISSORY_NOTE_AMT].ToString()); }
        }
        public decimal InstallmentAmt
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_INSTALLMENT_AMT] = value; }
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_INSTALLMENT_AMT].ToString()); }
        }
        public decimal InterestRate
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_INTEREST_RATE] = value; }
            // Returned exactly as parsed, with no scaling to or from a percentage.
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_INTEREST_RATE].ToString()); }
        }
        /// <summary>
        /// Kept as free text, unlike the amounts, so reading it never parses anything.
        /// </summary>
        public string RePaymentPeriod
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_REPAYMENT_PERIOD] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_REPAYMENT_PERIOD].ToString(); }
        }

        public void Update()
        {
        }

    }
}
