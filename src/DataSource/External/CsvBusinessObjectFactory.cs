/*
 * Builds a business-object factory from a CSV file: the file at the given path is parsed in full
 * into the inherited table, which the base class's Get methods then read.
 */
using System.IO;

using Prinotra.Ixmedor.Utilities.Csv;

namespace Prinotra.Ixmedor.DataSource.External
{
	/// <summary>
	/// Interface to the Csv files.  This factory provides methods to build and
	/// access business objects stored in Csv files.
	/// </summary>
	public class CsvBusinessObjectFactory : DataTableBusinessObjectFactory
	{
		#region Constructors
		public CsvBusinessObjectFactory(string path)
		{
			using (StreamReader reader = new StreamReader(path))
			{
				_DataTable = Parser.Parse(reader);
			}

		} //CsvBusinessObjectFactory


		#endregion Constructors

	}
}
