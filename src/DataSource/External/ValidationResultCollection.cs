/*
 * Holds a fixed, read-only set of validation results copied from a list and counts them by state
 * once, at construction, so reading a count never rescans. Results can be read by position or
 * looked up by cell and code, with or without a state.
 */
using System.Collections;
using System.Collections.Generic;

namespace Prinotra.Ixmedor.DataSource.External
{
	public class ValidationResultCollection : ReadOnlyCollectionBase
	{
		#region Fields
		private int _WarningCount = 0;
		private int _ErrorCount = 0;
		private int _MessageCount = 0;
		private int _CommentCount = 0;
		#endregion Fields

		#region Constructors
		public ValidationResultCollection(List<ValidationResult> sourceList)
		{
			// The counts are computed only here, from each result's State at this moment; a null
			// list makes AddRange throw.
			InnerList.AddRange(sourceList);
			foreach (ValidationResult result in this.InnerList)
			{
				// A result in any other state, such as UNKNOWN, is kept in the collection but
				// counted in none of the four totals.
				if (result.State == ValidationResultState.WARNING)
				{
					_WarningCount++;
				}
				else if (result.State == ValidationResultState.ERROR)
				{
					_ErrorCount++;
			
				}
				else if (result.State == ValidationResultState.MESSAGE)
				{
					_MessageCount++;
			
				}
				else if (result.State == ValidationResultState.COMMENT)
				{
					_CommentCount++;
				}

			}
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Grab the collection rows and return them back as a flat read-only ValidationResult object.
		/// </summary>
		public object this[int index]
		{
			// Returns object, so callers must cast the item to ValidationResult.
			get { return InnerList[index]; }
		}
		#endregion Properties

		#region Public Methods
		/// <summary>
		/// Pull back the stored result from the collection, given a row and column number.
		/// </summary>
		public ValidationResult Result(int row, int column, int code, ValidationResultState state)
		{
			ValidationResult result = null;
			// Linear scan: the first match in list order wins, and null means there is no match.
			foreach (ValidationResult validationResult in InnerList)
			{
				if (validationResult.Row == row &&
					validationResult.Column == column &&
					validationResult.Code == code &&
					validationResult.State == state)
				{
					result = validationResult;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Pull back the stored result from the collection, given a row and column number.
		/// Warning and error codes for a specific cell are unique.  Even if they had the same state.
		/// </summary>
		public ValidationResult Result(int row, int column, int code)
		{
			ValidationResult result = null;
			foreach (ValidationResult validationResult in InnerList)
			{
				// Warning and error codes for a specific cell are unique.
				if (validationResult.Row == row &&
					validationResult.Column == column &&
					validationResult.Code == code)
				{
					result = validationResult;
					break;
				}
			}
			return result;
		}
		#endregion Public Methods

		#region Properties
		public int WarningCount
		{
			get { return _WarningCount; }
		}
		public int ErrorCount
		{
			get { return _ErrorCount; }
		}
		public int MessageCount
		{
			get { return _MessageCount; }
		}
		public int CommentCount
		{
			get { return _CommentCount; }
		}
		#endregion
	}
}
