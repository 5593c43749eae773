/*
 * Gives typed read and write access to the gain and basis computation columns of one row in a
 * shared DataTable. The object holds only the table and a row index. Every getter looks the cell
 * up by column name and converts its text form, and every setter stores the value straight into
 * the cell. Nothing is cached, so a change made to the row through any other object sharing the
 * table shows on the next read, and nothing needs saving afterwards.
 */
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public class Computation
    {
        /// <summary>
        /// Column names must match the imported table's headers exactly; a missing column makes the
        /// DataRow indexer throw when a property is first used, not when the object is built.
        /// </summary>
        public const string COL_SWIFT_SELLING_EXPENSES = "Selling Expenses";
        public const string COL_SWIFT_AMT_REALIZED = "Amt Realized";
        public const string COL_SWIFT_PURCHASE_PRICE = "Purchase Price";
        public const string COL_SWIFT_PAID_POINTS = "Paid Points";
        public const string COL_SWIFT_DEPRECIATION = "Depreciation";
        public const string COL_SWIFT_DECREASE_TO_BASIS = "Decrease To Basis";
        public const string COL_SWIFT_TOTAL_DECREASES = "Total Decreases";
        public const string COL_SWIFT_TENTATIVE_BASIS = "Tentative Basis";
        public const string COL_SWIFT_COST_ADDITIONS_IMPROVE = "Cost Additions Improve";
        public const string COL_SWIFT_OTHER_INCREASES_TO_BASIS = "Other Increases To Basis";
        public const string COL_SWIFT_TOTAL_INCREASES_TO_BASIS = "Total Increases To Basis";
        public const string COL_SWIFT_ADJUSTED_BASIS = "Adjusted Basis";
        public const string COL_SWIFT_PASSIVE_ACTIVITY_LOSSES = "Passive Activity Losses";
        public const string COL_SWIFT_TOTAL_BASIS = "Total Basis";
        public const string COL_SWIFT_ESTIMATED_GAIN_LOSS = "Estimated Gain Loss";
        public const string COL_SWIFT_ALT_WH_CALC_AMT = "Alt WH Calc Amt";

        /// <summary>
        /// Held by reference, so the setters below change the caller's own table.
        /// </summary>
        private DataTable _SwiftDataTable;
        /// <summary>
        /// Zero-based index into Rows; it is not checked in the constructor, so an index outside
        /// the table only throws when a property is read or set.
        /// </summary>
        private int       _Row;

        public Computation(DataTable dataTable, int key)
        {
            _SwiftDataTable = dataTable;
            _Row = key;
        }

        /// <summary>
        /// Reads the cell's text and parses it with decimal.Parse under the current culture, so
        /// "1,250.75" becomes 1250.75 under an English culture; an empty or DBNull cell gives an
        /// empty string, which makes the parse throw a FormatException. The other decimal
        /// properties below read the same way.
        /// </summary>
        public decimal SellingExpenses
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_SELLING_EXPENSES].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_SELLING_EXPENSES] = value; }
        }

        public decimal AmtRealized
        {
            get { return decimal.Parse(this._SwiftDataTable.Rows[_Row][COL_SWIFT_AMT_REALIZED].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_AMT_REALIZED] = value; }
        }

        public decimal PurchasePrice
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_PURCHASE_PRICE].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_PURCHASE_PRICE] = value; }
        }

        /// <summary>
        /// Unlike its neighbours this value stays text, so an empty cell comes back as an empty
        /// string instead of throwing.
        /// </summary>
        public string PaidPoints
        {
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_PAID_POINTS].ToString(); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_PAID_POINTS] = value; }
        }

        public decimal Depreciation
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_DEPRECIATION].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_DEPRECIATION] = value; }
        }

        public decimal DecreaseToBasis
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_DECREASE_TO_BASIS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_DECREASE_TO_BASIS] = value; }
        }

        public decimal TotalDecreases
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_DECREASES].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_DECREASES] = value; }
        }

        public decimal TentativeBasis
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_TENTATIVE_BASIS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_TENTATIVE_BASIS] = value; }
        }

        public decimal CostAdditionsImprove
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_COST_ADDITIONS_IMPROVE].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_COST_ADDITIONS_IMPROVE] = value; }
        }

        public decimal OtherIncreasesToBasis
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_OTHER_INCREASES_TO_BASIS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_OTHER_INCREASES_TO_BASIS] = value; }
        }

        public decimal TotalIncreasesToBasis
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_INCREASES_TO_BASIS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_INCREASES_TO_BASIS] = value; }
        }

        public decimal AdjustedBasis
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_ADJUSTED_BASIS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_ADJUSTED_BASIS] = value; }
        }

        public decimal PassiveActivityLosses
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_PASSIVE_ACTIVITY_LOSSES].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_PASSIVE_ACTIVITY_LOSSES] = value; }
        }

        public decimal TotalBasis
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_BASIS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_BASIS] = value; }
        }

        public decimal EstimatedGainLoss
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_ESTIMATED_GAIN_LOSS].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_ESTIMATED_GAIN_LOSS] = value; }
        }

        public decimal AltWHCalcAmt
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_ALT_WH_CALC_AMT].ToString()); }
            set { this._SwiftDataTable.Rows[_Row][COL_SWIFT_ALT_WH_CALC_AMT] = value; }
        }

        #region IBusinessObject Members

        /// <summary>
        /// The setters already write into the row, so this method has no pending state to flush;
        /// its body is empty.
        /// </summary>
        public void Update()
        {
            
        }

        #endregion
    }
}
