/*
 * Wraps one row of a shared DataTable so the primary holder's fields are read and written directly
 * in that row, with nothing cached. Every property indexes the table by the stored row number and
 * a column-name constant on each access, so changes made through one wrapper show up for any other
 * code holding the same table. Getters turn cells into text with ToString. Only IdType and State
 * build richer types.
 */
using System;
using System.Data ;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
	/// <summary>
	/// 592/Non-Sub primary account
	/// </summary>
	public class PrimaryAccount : IAccount, IBusinessObject
	{
		/// <summary>
		/// These are the column names every property passes to the row indexer. Each must match a
		/// column of the batch table, because DataRow throws when a named column is absent.
		/// </summary>
		public const string COL_SWIFT_PRIMARY_INDIVIDUAL_OR_OTHER  = "IndividualOrOther";
		public const string COL_SWIFT_PRIMARY_ID                   = "IdNumber" ;
		public const string COL_SWIFT_PRIMARY_ID_TYPE              = "IdType" ;
		public const string COL_SWIFT_PRIMARY_NAME1                = "Name1Last"; 
		public const string COL_SWIFT_PRIMARY_NAME2                = "Name2First";
		public const string COL_SWIFT_PRIMARY_MI                   = "MI";
		public const string COL_SWIFT_PRIMARY_ADDRESS1             = "Address1";
		public const string COL_SWIFT_PRIMARY_ADDRESS2             = "Address2";
		public const string COL_SWIFT_PRIMARY_CITY                 = "City";
		public const string COL_SWIFT_PRIMARY_STATE                = "State";
		public const string COL_SWIFT_PRIMARY_ZIP5                 = "Zip5";
		public const string COL_SWIFT_PRIMARY_ZIP4                 = "Zip4";
		public const string COL_SWIFT_PRIMARY_COUNTRY              = "Country";

		/// <summary>
		/// Reference to where the Swift data is stored
		/// </summary>
		private System.Data.DataTable _SwiftDataTable ;
		
		/// <summary>
		/// Reference to a particular row in the Swift database
		/// </summary>
		private int _Row ;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataTable">A reference to the current batch's datatable</param>
		/// <param name="key">The current row in the batch being processed</param>
		public PrimaryAccount(DataTable dataTable, int key)
		{
			// Only the reference is kept, so the table is shared with the caller. Neither argument
			// is checked, so a null table or a row number outside Rows fails on the first property
			// access, not here.
			_SwiftDataTable = dataTable ;
			_Row = key;          
		}

		/// <summary>
		/// The account Id Number contained in a swift data row
		/// </summary>
		public string IdNumber 
		{
			get 
			{
				// ToString turns a DBNull cell into an empty string, so a missing value comes back
				// as "" rather than null. The same holds for every string getter below.
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID] = value ;
			}
		}

		/// <summary>
		/// The account Id Type contained in a swift data row
		/// </summary>
		public AccountIdType IdType
		{
			get 
			{
				// Any exception from the AccountIdType constructor, of any type, is caught and
				// replaced, so callers see one integrity error for a bad id type. The original
				// exception is not passed on as the inner exception.
				try
				{
					return(new AccountIdType(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID_TYPE].ToString())) ;
				}
				catch
				{
					// The cell is read again here to put its raw text in the message. For example,
					// a cell holding "Q" yields "Q is an invalid Id Type".
					throw (new BusinessObjectIntegrityException(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID_TYPE].ToString() + " is an invalid Id Type")) ;
				}
			}

			set 
			{
				// The AccountIdType object itself is assigned to the cell, not its text. The
				// getter reads it back through ToString.
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ID_TYPE] = value ;
			}
		}

		/// <summary>
		/// Code is 591 "Individual", 592 "Other"
		/// </summary>
		public string IndividualOrOther
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_INDIVIDUAL_OR_OTHER].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_INDIVIDUAL_OR_OTHER] = value ;
			}
		}

		/// <summary>
		/// The account Name contained in a swift data row
		/// </summary>
		public string Line1LastName
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME1].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME1] = value ;
			}
		}

		/// <summary>
		/// The account Name2 contained in a swift data row
		/// </summary>
		public string Line2FirstName
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME2].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_NAME2] = value ;
			}
		}

		/// <summary>
		/// The account Initial contained in a swift data row
		/// </summary>
		public string MiddleInitial
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_MI].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_MI] = value ;
			}
		}

		/// <summary>
		/// The account Address Line1 contained in a swift data row
		/// </summary>
		public string AddressLine1
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS1].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS1] = value ;
			}
		}

		/// <summary>
		/// The account Address Line2 contained in a swift data row
		/// </summary>
		public string AddressLine2
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS2].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ADDRESS2] = value ;
			}
		}

		/// <summary>
		/// The account City contained in a swift data row
		/// </summary>
		public string City
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_CITY].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_CITY] = value ;
			}
		}

		/// <summary>
		/// The account State contained in a swift data row
		/// </summary>
		public AccountUsState State
		{
			get 
			{
				// An empty cell, including DBNull, which prints as empty, makes the getter return
				// null, so callers must handle a missing state. Only non-empty text reaches the
				// AccountUsState constructor, and any exception it throws is not wrapped as it is
				// in IdType.
				if (_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE].ToString() == "" || _SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE] == null)
					return (null) ;
				else
				{
					return(new AccountUsState(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE].ToString())) ;
				}
			}

			set 
			{
				// As with IdType, the object is stored in the cell as it is.
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_STATE] = value ;
			}
		}

		/// <summary>
		/// The account Zip5 contained in a swift data row
		/// </summary>
		public string Zip5
		{
			get 
			{
				// Nothing here checks length or digits, so whatever text was loaded is returned.
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP5].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP5] = value ;
			}
		}

		/// <summary>
		/// The account Zip4 contained in a swift data row
		/// </summary>
		public string Zip4
		{
			get 
			{
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP4].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_ZIP4] = value ;
			}
		}

		/// <summary>
		/// The account Country contained in a swift data row
		/// </summary>
		public string Country
		{
			get 
			{
				// Unlike State, Country is never turned into null, so an empty cell gives an empty
				// string.
				return(_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_COUNTRY].ToString()) ;
			}

			set 
			{
				_SwiftDataTable.Rows[_Row][COL_SWIFT_PRIMARY_COUNTRY] = value ;
			}
		}

		/// <summary>
		/// Updates an instance of this object in the external data  source to match the current state of the instance of this object
		/// </summary>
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
	}
}
