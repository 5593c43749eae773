/*
 * Gives typed read and write access to the spouse fields in one row of a shared DataTable,
 * addressed by row position. Names, ID number, address parts and country are read back as cell
 * text. The ID type goes through AccountIdType and the state through AccountUsState. Several
 * column names here, such as IndividualOrOther, Address1, City, State, Zip5, Zip4 and Country, are
 * the same names PrimaryAccount uses. Spouse and PrimaryAccount views over the same table and row
 * therefore read and write the same cells for those fields.
 */
using System;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class Spouse : IAccount, IBusinessObject
    {
        public const string COL_SWIFT_SPOUSE_INDIVIDUAL_OR_OTHER = "IndividualOrOther";
        public const string COL_SWIFT_SPOUSE_ID_NUMBER = "SpouseIdNumber";
        public const string COL_SWIFT_SPOUSE_ID_TYPE = "SpouseIdType";
        public const string COL_SWIFT_SPOUSE_FIRST_NAME = "SpouseFirstName";
        public const string COL_SWIFT_SPOUSE_MI = "SpouseMI";
        public const string COL_SWIFT_SPOUSE_LAST_NAME = "SpouseLastName";
        public const string COL_SWIFT_SPOUSE_ADDRESS1 = "Address1";
        public const string COL_SWIFT_SPOUSE_ADDRESS2 = "Address2";
        public const string COL_SWIFT_SPOUSE_CITY = "City";
        public const string COL_SWIFT_SPOUSE_STATE = "State";
        public const string COL_SWIFT_SPOUSE_ZIP5 = "Zip5";
        public const string COL_SWIFT_SPOUSE_ZIP4 = "Zip4";
        public const string COL_SWIFT_SPOUSE_COUNTRY = "Country";
        private DataTable _SwiftDataTable;
        private int _Row;

        /// <summary>
        /// The key is a zero-based position in Rows and is not checked until a property is used.
        /// </summary>
        public Spouse(DataTable dataTable, int key)
        {
            _SwiftDataTable = dataTable;
            _Row = key;
        }
        public string IdNumber
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ID_NUMBER] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ID_NUMBER].ToString(); }
        }
        public AccountIdType IdType
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ID_TYPE] = value; }
            get
            {
                try
                {
                    return new AccountIdType(_SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ID_TYPE].ToString());
                }
                catch
                {
                    // Any failure of the AccountIdType constructor becomes this integrity
                    // exception. The cell value is concatenated as is, so a DBNull cell shows as
                    // an empty string in the message.
                    throw new BusinessObjectIntegrityException(_SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ID_TYPE] + " is an invalid Id Type");
                }
            }
        }
        public string IndividualOrOther
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_INDIVIDUAL_OR_OTHER] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_INDIVIDUAL_OR_OTHER].ToString(); }
        }
        /// <summary>
        /// Line1 reads the spouse last-name column and Line2 the first-name column.
        /// </summary>
        public string Line1LastName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_LAST_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_LAST_NAME].ToString(); }
        }
        public string Line2FirstName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_FIRST_NAME] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_FIRST_NAME].ToString(); }
        }
        public string MiddleInitial
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_MI] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_MI].ToString(); }
        }
        public string AddressLine1
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ADDRESS1] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ADDRESS1].ToString(); }
        }
        public string AddressLine2
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ADDRESS2] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ADDRESS2].ToString(); }
        }
        public string City
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_CITY] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_CITY].ToString(); }
        }
        public AccountUsState State
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_STATE] = value; }
            get
            {
                // Empty or DBNull cell text gives null. Any other text is passed to
                // AccountUsState, and its failures are not wrapped.
                if (_SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_STATE].ToString() == "" || _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_STATE] == null) return null;
                return new AccountUsState(_SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_STATE].ToString());
            }
        }
        /// <summary>
        /// The ZIP is stored in two separate text columns, Zip5 and Zip4, and each is returned as
        /// stored, with no padding or joining.
        /// </summary>
        public string Zip5
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ZIP5] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ZIP5].ToString(); }
        }
        public string Zip4
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ZIP4] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_ZIP4].ToString(); }
        }
        public string Country
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_COUNTRY] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_SPOUSE_COUNTRY].ToString(); }
        }

        #region IBusinessObject Members
        public void Update()
        {
        }

        public void Save()
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public void Clone(IBusinessObject businessObject)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
