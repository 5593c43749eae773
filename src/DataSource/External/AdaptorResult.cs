/*
 * Pairs a loaded DataTable with the validation results found while reading it. Both are set once
 * in the constructor and are only exposed for reading afterwards.
 */
using System;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External
{
	public class AdaptorResult
	{
		#region Fields
		private ValidationResultCollection _ValidationResults;
		private DataTable _DataTable;
		#endregion

		#region Constructors
		public AdaptorResult(DataTable dataTable, ValidationResultCollection validationResults)
		{
			// The table may be null, but the results collection is required, so ValidationResults
			// never returns null.
			if(validationResults == null) throw new ArgumentNullException("validationResults");
			_DataTable = dataTable;
			_ValidationResults = validationResults;
		}

		#endregion 

		#region Properties
		public ValidationResultCollection ValidationResults 
		{
			get
			{
				return _ValidationResults;
			}
		}

		public DataTable DataTable 
		{
			get
			{
				return _DataTable;
			}
		}
		#endregion
	}
}
