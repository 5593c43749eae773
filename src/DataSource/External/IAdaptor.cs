/*
 * Adapt takes one DataTable and returns an AdaptorResult; properties expose both tables, the
 * findings list and an AdaptorResult.
 */
namespace Prinotra.Ixmedor.DataSource.External
{
    using System.Collections.Generic;
    using System.Data;

    public interface IAdaptor
    {
        AdaptorResult Adapt(DataTable dataTable);
        DataTable OriginalDataTable { get; }
        DataTable AdaptedDataTable { get; }

        List<ValidationResult> Results { get; }
        /// <summary>
        /// A finding is addressed by row, column and numeric code.
        /// </summary>
        ValidationResult Result(int row, int column, int code, ValidationResultState state);
        ValidationResult Result(int row, int column, int code);
        AdaptorResult AdaptorResult { get; }
    }
}
