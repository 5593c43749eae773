/*
 * Records one validation finding: a code, a state, a field name, a row and column position, and a
 * message, all of which can be set after construction. ToString renders it as
 * "(row,column):code:state:field:message", and CompareByRowColumn gives a sort order for lists of
 * results.
 */
namespace Prinotra.Ixmedor.DataSource.External
{
	public class ValidationResult
	{
		#region Fields
		/// <summary>
		/// The constructor sets every field, so these defaults are never seen on a constructed
		/// instance.
		/// </summary>
		private int _Code = -1;
		private string _Field = null;
		private int _Row = -1;
		private int _Column = -1;
		private ValidationResultState _State =  ValidationResultState.UNKNOWN;
		private string _Message = null;
		#endregion Fields

		#region Constructors
		public ValidationResult(int code, ValidationResultState state, string field, int row, int column, string message)
		{
			Code = code;
			Field = field;
			Row = row;
			Column = column;
			State = state;
			Message = message;
		}
		#endregion

		#region Properties
		public int Code 
		{
			get {return _Code;}
			set {_Code = value;}
		}
		public string Field 
		{
			get {return _Field;}
			set {_Field = value;}
		}		
		public int Row 
		{
			get {return _Row;}
			set {_Row = value;}
		}
		public int Column 
		{
			get {return _Column;}
			set {_Column = value;}
		}		
		public ValidationResultState State
		{
			get { return _State;}
			set {_State = value;}
		}
		/// <summary>
		/// Gets the message used to identify how to fix a particular error.
		/// </summary>
		public string Message
		{
			get{return _Message;}
			set{_Message = value;}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Validation string representation 
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0},{1}):{2}:{3}:{4}:{5}", Row, Column, Code, State, Field, Message);
		}

		/// <summary>
		/// Compares two validation objects and return the result (-1, 0, or 1)
		/// Sort by row, then column, then code
		/// Assumes all ValidationResults at this point are either for the same files or different
		/// sections in the same file.
		/// </summary>
		public static int CompareByRowColumn(ValidationResult result1, ValidationResult result2)
		{
			//Sort by row
			int returnCode = result1.Row.CompareTo(result2.Row);
			// Ties on row fall through to column and then to code; for example, (row 3, column 2,
			// code 10) sorts before (row 3, column 5, code 1) because the column decides before
			// the code is checked.
			if (returnCode == 0)
			{
				//Sort by col
				returnCode = result1.Column.CompareTo(result2.Column);
				if (returnCode == 0)
				{
					//Sort by Validation Result code
					returnCode = result1.Code.CompareTo(result2.Code);
				}
			}
			// State, field and message never take part, so results that differ only in those
			// compare as 0.
			return returnCode;

		}
		#endregion Public Methods
	}
}
