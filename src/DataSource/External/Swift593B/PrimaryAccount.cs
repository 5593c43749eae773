/*
 * Gives typed read and write access to the primary party's fields in one row of a shared
 * DataTable, addressed by row position. Text fields return the cell's ToString result, so a DBNull
 * cell reads as an empty string. The ID type is rebuilt through AccountIdType, and any failure
 * becomes a BusinessObjectIntegrityException. The state goes through AccountUsState, with empty
 * text meaning null. Writes go straight into the caller's table.
 */
using System;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class PrimaryAccount : IAccount, IBusinessObject
    {
        public const string COL_SWIFT_PRIMARY_INDIVIDUAL_OR_OTHER = "IndividualOrOther";
        public const string COL_SWIFT_PRIMARY_ID = "IdNumber";
        public const string COL_SWIFT_PRIMARY_ID_TYPE = "IdType";
        /// <summary>
        /// Name1 holds the last name and Name2 the first name, read by Line1LastName and
        /// Line2FirstName in that order.
        /// </summary>
        public const string COL_SWIFT_PRIMARY_NAME1 = "Name1Last";
        public const string COL_SWIFT_PRIMARY_NAME2 = "Name2First";
        public const string COL_SWIFT_PRIMARY_MI = "MI";
        public const string COL_SWIFT_PRIMARY_ADDRESS1 = "Address1";
        public const string COL_SWIFT_PRIMARY_ADDRESS2 = "Address2";
        public const string COL_SWIFT_PRIMARY_CITY = "City";
        public const string COL_SWIFT_PRIMARY_STATE = "State";
        public const string COL_SWIFT_PRIMARY_ZIP5 = "Zip5";
        public const string COL_SWIFT_PRIMARY_ZIP4 = "Zip4";
        public const string COL_SWIFT_PRIMARY_COUNTRY = "Country";
        /// <summary>
        /// Remitter entity type and phone are kept as plain text with no parsing or checks.
        /// </summary>
        public const string COL_SWIFT_PRIMARY_REMITTER_ENTITY_TYPE = "Remitter Entity Type";
        public const string COL_SWIFT_PRIMARY_PHONE = "Phone Number";
        private DataTable _SwiftDataTable;
        private int _Row;

        /// <summary>
        /// Stores the table reference and row position without validating either. A missing column
        /// or an out-of-range row throws only on the first property access.
        /// </summary>
        public PrimaryAccount(DataTable dataTable, int key)
        {
            _SwiftDataTable = dataTable;
            _Row = key;
        }
        public string IdNumber
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID].ToString(); }
        }
        /// <summary>
        /// Each read builds a new AccountIdType from the cell text; the setter writes the given
        /// object into the cell unchanged.
        /// </summary>
        public AccountIdType IdType
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID_TYPE] = value; }
            get
            {
                try
                {
                    return new AccountIdType(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID_TYPE].ToString());
                }
                catch
                {
                    // The catch takes every exception type. If the constructor rejects a cell
                    // holding XY, the caller gets the message "XY is an invalid Id Type" and not
                    // the original error.
                    throw new BusinessObjectIntegrityException(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID_TYPE].ToString() + " is an invalid Id Type");
                }
            }
        }
        public string IndividualOrOther
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_INDIVIDUAL_OR_OTHER] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_INDIVIDUAL_OR_OTHER].ToString(); }
        }
        public string Line1LastName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME1] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME1].ToString(); }
        }
        public string Line2FirstName
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME2] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME2].ToString(); }
        }
        public string MiddleInitial
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_MI] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_MI].ToString(); }
        }
        public string AddressLine1
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS1] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS1].ToString(); }
        }
        public string AddressLine2
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS2] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS2].ToString(); }
        }
        public string City
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_CITY] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_CITY].ToString(); }
        }
        public AccountUsState State
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE] = value; }
            get
            {
                // An empty or DBNull cell reads as null instead of an AccountUsState, so callers
                // must test for null before using the state.
                if (_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE].ToString() == "" || _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE] == null) return null;
                return new AccountUsState(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE].ToString());
            }
        }
        /// <summary>
        /// Zip5 and Zip4 are separate columns, each returned as stored.
        /// </summary>
        public string Zip5
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP5] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP5].ToString(); }
        }
        public string Zip4
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP4] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP4].ToString(); }
        }
        public string Country
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_COUNTRY] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_COUNTRY].ToString(); }
        }
        public string RemitterEntityType
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_REMITTER_ENTITY_TYPE] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_REMITTER_ENTITY_TYPE].ToString(); }
        }
        public string Phone
        {
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_PHONE] = value; }
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_PHONE].ToString(); }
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
