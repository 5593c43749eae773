/*
 * Validates and cleans the rows of an uploaded withholding return held in a DataTable, and records
 * every problem as a ValidationResult with a numeric code and a reported row and column. Row 0 is
 * checked as the withholding-agent row, and the later rows are checked as detail rows. A cell that
 * fails a check is overwritten with "<>". IsFieldInError treats that marker as already failed, so
 * later passes skip the cell, and the order of calls decides which checks still see the original
 * value. Cleaned copies of the address and amount cells go into adapter columns prefixed with "_".
 * BalanceDue totals the withheld amounts of the detail rows.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class Adaptor1023R : IAdaptor
    {
        /// <summary>
        /// Shared, ordered log of every error and warning. The Clear and Result helpers search it
        /// by reported row, column and code, so those values must be built the same way everywhere.
        /// </summary>
        List<ValidationResult> _Results = new List<ValidationResult>();
        /// <summary>
        /// Convert.ToDateTime reads this literal under the thread's current culture, so its month
        /// and day order depends on that culture.
        /// </summary>
        public DateTime date593Deadline = Convert.ToDateTime("06/11/2020");

        public Adaptor1023R()
        {
        }

        public DataTable OriginalDataTable
        {
            get { return _OriginalDataTable; }
        }

        public DataTable AdaptedDataTable
        {
            get { return _AdaptedDataTable; }
        }

        /// <summary>
        /// Linear search that returns the first entry matching all four keys, or null when none
        /// matches. The row must be the reported row (table index + 2), not the table index.
        /// </summary>
        public ValidationResult Result(int row, int column, int code, ValidationResultState state)
        {
            ValidationResult result = null;

            foreach(ValidationResult vr in _Results)
            {
                if(vr.Row == row && vr.Column == column && vr.Code == code && vr.State == state)
                {
                    result = vr;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same search as the overload above, but the state is ignored, so an ERROR and a WARNING
        /// with the same code are treated alike.
        /// </summary>
        public ValidationResult Result(int row, int column, int code)
        {
            ValidationResult result = null;

            foreach(ValidationResult vr in _Results)
            {
                if(vr.Row == row && vr.Column == column && vr.Code == code)
                {
                    result = vr;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes every result logged for one reported cell and returns how many were removed. It
        /// collects the matches first and removes them afterwards, because removing from _Results
        /// while enumerating it would throw InvalidOperationException.
        /// </summary>
        private int ClearResults(int row, int column)
        {
            int results = 0;
            List<ValidationResult> toRemove = new List<ValidationResult>();

            foreach (ValidationResult vr in _Results)
            {
                if (vr.Row == row && vr.Column == column)
                {
                    toRemove.Add(vr);
                }
            }

            foreach(ValidationResult vr in toRemove)
            {
                _Results.Remove(vr);
                results++;
            }

            return results;
        }

        /// <summary>
        /// Like the two-key overload, but only results with this code are removed. The address
        /// passes use it to drop a single country error and keep the other errors on that cell.
        /// </summary>
        private int ClearResults(int row, int column, int code)
        {
            int results = 0;
            List<ValidationResult> toRemove = new List<ValidationResult>();

            foreach (ValidationResult vr in _Results)
            {
                if (vr.Row == row && vr.Column == column && vr.Code == code)
                {
                    toRemove.Add(vr);
                }
            }

            foreach (ValidationResult vr in toRemove)
            {
                _Results.Remove(vr);
                results++;
            }

            return results;
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see later additions and removals.
        /// </summary>
        public List<ValidationResult> Results
        {
            get { return _Results; }
        }

        /// <summary>
        /// Reorders _Results in place with ValidationResult.CompareByRowColumn. List.Sort is not
        /// stable, so entries that compare equal may change their relative order.
        /// </summary>
        private void SortResults()
        {
            _Results.Sort(ValidationResult.CompareByRowColumn);
        }

        /// <summary>
        /// Sums the "AmountWithheld" cell of every row from index 1, so the agent row at index 0 is
        /// never counted. A blank cell, as for a seller exempt in full, counts as 0; for example,
        /// 100.00, blank and 25.50 give 125.50.
        /// </summary>
        public decimal BalanceDue
        {
            get
            {
                decimal balDue = 0.00M;

                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    balDue += Amount(_AdaptedDataTable.Rows[i], CaForm593B.COL_SWIFT_AMOUNT_WITHHELD);
                }
                return balDue;
            }
        }

        /// <summary>
        /// Error codes follow (ordinal + 1) * 100 + suffix. For a column at ordinal 14 this gives
        /// 1500, so suffix 10 + 2 gives 1512 (required field empty) and suffix 5 gives 1505
        /// (unaccepted value).
        /// </summary>
        private void CheckRequiredValueConditional(string columnName, bool isWithholdAgent)
        {
            int columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;
            int row;

            // With isWithholdAgent set, only row 0 is checked, and only for the remitter entity
            // type. Any other column name falls through the switch, and nothing is logged.
            if (isWithholdAgent)
            {
                row = 0;

                switch (columnName)
                {
                    case COL_1023R_REMITTER_ENTITY_TYPE:
                        // An empty value logs code suffix 12 and marks the cell. The reported row
                        // is row + 2, so the agent row is reported as row 2.
                        if (_AdaptedDataTable.Rows[row][columnName].ToString() == string.Empty)
                        {     
                            // Second condition to change the error code to be 4 digits
                            columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;
                            _Results.Add(new ValidationResult(columnErrorCode + 2, ValidationResultState.ERROR, columnName,
                                row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The required field is empty."));
                            _AdaptedDataTable.Rows[row][columnName] = "<>";
                        }
                        else
                        {
                            // Second condition to change the error code to be 4 digits
                            columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 5;
                            // Matching is case-insensitive because of ToUpper, but there is no
                            // Trim, so a value such as "QI " is rejected.
                            switch (_AdaptedDataTable.Rows[row][columnName].ToString().ToUpper())
                            {
                                case "REEP":
                                case "QI":
                                case "BUYERTRANSFEREE":
                                case "OTHER":
                                    break;
                                default:
                                    _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                            row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[row][columnName].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                                    break;
                            }
                        }
                        break;
                }
            }
            else
            {
                // Detail rows start at index 1. Cells already marked "<>" are skipped, so each
                // cell can only fail once across all passes.
                for (row = 1; row < _AdaptedDataTable.Rows.Count; row++)
                {
                    if (IsFieldInError(columnName, row))
                    {
                        continue;
                    }

                    switch (columnName)
                    {
                        case COL_1023R_EXEMPTION_STATUS:
                            if (_AdaptedDataTable.Rows[row][columnName].ToString() == string.Empty)
                            {
                                // Second condition to change the error code to be 4 digits
                                columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;
                                _Results.Add(new ValidationResult(columnErrorCode + 2, ValidationResultState.ERROR, columnName,
                                    row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The required field is empty."));
                                _AdaptedDataTable.Rows[row][columnName] = "<>";
                            }
                            else
                            {
                                switch (_AdaptedDataTable.Rows[row][columnName].ToString().ToUpper())
                                {
                                    case "NONE":
                                        // An empty amount counts as 0, and any other value goes
                                        // through Convert.ToDecimal, so the cell must hold numeric
                                        // text. Formatting with "#0.00" makes "0", "0.0" and ""
                                        // all become "0.00", which logs suffix 35 on the Amount
                                        // Withheld column, while "12.5" becomes "12.50" and
                                        // passes.
                                        if ((string.Format("{0:#0.00}", Convert.ToDecimal((!String.IsNullOrEmpty(_AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD].ToString())) ? _AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD] : 0))) == "0.00")
                                        {
                                            // Second condition to change the error code to be 4 digits
                                            columnErrorCode = ((_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1) * 100) + 35;
                                            _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, COL_1023R_AMOUNT_WITHHELD,
                                                row + 2, (_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1), "The field \"Amount Withheld\" cannot contain a zero dollar amount when the exemption status is \"None\" or \"Partial\"."));
                                            _AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD] = "<>";
                                        }
                                        // With status NONE, the exemption type must be blank. Any
                                        // text in it is logged as an unaccepted value (suffix 5)
                                        // on the exemption type column and marked.
                                        if (_AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_TYPE].ToString() != String.Empty)
                                        {
                                            // Second condition to change the error code to be 4 digits
                                            columnErrorCode = ((_AdaptedDataTable.Columns[COL_1023R_EXEMPTION_TYPE].Ordinal + 1) * 100) + 5;
                                            _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, COL_1023R_EXEMPTION_TYPE,
                                                row + 2, (_AdaptedDataTable.Columns[COL_1023R_EXEMPTION_TYPE].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_TYPE].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                            _AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_TYPE] = "<>";
                                        }
                                        break;
                                    case "PARTIAL":
                                        // PARTIAL uses the same zero test and suffix 35 as NONE.
                                        // Unlike NONE, it leaves the exemption type for the
                                        // COL_1023R_EXEMPTION_TYPE pass.
                                        if ((string.Format("{0:#0.00}", Convert.ToDecimal((!String.IsNullOrEmpty(_AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD].ToString())) ? _AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD] : 0))) == "0.00")
                                        {
                                            // Second condition to change the error code to be 4 digits
                                            columnErrorCode = ((_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1) * 100) + 35;
                                            _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, COL_1023R_AMOUNT_WITHHELD,
                                                row + 2, (_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1), "The field \"Amount Withheld\" cannot contain a zero dollar amount when the exemption status is \"None\" or \"Partial\"."));
                                            _AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD] = "<>";
                                        }
                                        break;
                                    case "FULL":
                                        // The test is reversed here: under FULL, any amount that
                                        // does not format to "0.00" logs suffix 34. For example,
                                        // "10" gives "10.00" and fails, while blank passes.
                                        if ((string.Format("{0:#0.00}", Convert.ToDecimal((!String.IsNullOrEmpty(_AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD].ToString())) ? _AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD] : 0))) != "0.00")
                                        {
                                            // Second condition to change the error code to be 4 digits
                                            columnErrorCode = ((_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1) * 100) + 34;
                                            _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, COL_1023R_AMOUNT_WITHHELD,
                                                row + 2, (_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1), "The field \"Amount Withheld\" cannot contain a dollar amount when the exemption status is \"Full\"."));
                                            _AdaptedDataTable.Rows[row][COL_1023R_AMOUNT_WITHHELD] = "<>";
                                        }
                                        break;
                                    // Any other status, such as "EXEMPT", logs suffix 5 and marks
                                    // the status cell. That marker matters later, because the
                                    // exemption type pass then matches neither FULL nor PARTIAL
                                    // for this row.
                                    default:
                                        // Second condition to change the error code to be 4 digits
                                        columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 5;
                                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                            row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[row][columnName].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                                        break;
                                }
                            }
                            break;
                        case COL_1023R_EXEMPTION_TYPE:
                            // Second condition to change the error code to be 4 digits
                            columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;
                            // The type is required only when it is empty and the status is FULL or
                            // PARTIAL. If an earlier status pass replaced the status with "<>",
                            // the type is neither required nor checked for that row.
                            bool fieldIsRequired = _AdaptedDataTable.Rows[row][columnName].ToString() == string.Empty &&
                                (_AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "FULL" ||
                                _AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "PARTIAL");

                            if (fieldIsRequired)
                            {
                                _Results.Add(new ValidationResult(columnErrorCode + 2, ValidationResultState.ERROR, columnName,
                                        row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The required field is empty."));
                                _AdaptedDataTable.Rows[row][columnName] = "<>";
                            }
                            else if (_AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "PARTIAL")
                            {
                                // Second condition to change the error code to be 4 digits
                                columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 5;
                                // Under PARTIAL, only the two values listed are accepted. A value
                                // that FULL accepts, such as "TAXEXEMPT", is rejected here with
                                // suffix 5.
                                switch (_AdaptedDataTable.Rows[row][columnName].ToString().ToUpper())
                                {
                                    case "1031EXCHANGE":
                                    case "INSTALLMENT":
                                        break;
                                    default:
                                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                            row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[row][columnName].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                                        break;
                                }
                            }
                            else if (_AdaptedDataTable.Rows[row][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "FULL")
                            {
                                // Second condition to change the error code to be 4 digits
                                columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 5;
                                // Under FULL, eleven values are accepted, and they include both
                                // PARTIAL values. Matching is upper-cased but not trimmed.
                                switch (_AdaptedDataTable.Rows[row][columnName].ToString().ToUpper())
                                {
                                    case "PRINCIPALRESIDENCE":
                                    case "PRINCIPALRESIDENCELASTUSE":
                                    case "LOSSZEROGAIN":
                                    case "INVOLUNTARILYCONVERT":
                                    case "NONRECOGNITION":
                                    case "TAXEXEMPT":
                                    case "CACORP":
                                    case "CAPARTNERSHIPLLC":
                                    case "INSURANCEIRA":
                                    case "1031EXCHANGE":
                                    case "INSTALLMENT":
                                        break;
                                    default:
                                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                            row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[row][columnName].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                                        break;
                                }
                            }
                            break;
                        case COL_1023R_SELLER_TRUST_TYPE:
                            // Trim and ToUpper make "  nongrantor " match "NONGRANTOR". The form
                            // "NON GRANTOR" with one inner space is accepted as well.
                            switch (_AdaptedDataTable.Rows[row][columnName].ToString().ToUpper().Trim())
                            {
                                case "GRANTOR":
                                    // A grantor trust must be named through the person name
                                    // fields, so filling either Other Name line logs suffix 43 and
                                    // marks the trust type.
                                    if (_AdaptedDataTable.Rows[row][COL_1023R_OTHER_NAME_LINE1].ToString() != string.Empty ||
                                        _AdaptedDataTable.Rows[row][COL_1023R_OTHER_NAME_LINE2].ToString() != string.Empty)
                                    {
                                        // Second condition to change the error code to be 4 digits
                                        columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 43;
                                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                            row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "If the seller is a grantor trust then enter the grantor First Name, MI and Last Name as the seller.  Enter Spouse name if both seller and spouse are the grantors."));
                                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                                    }
                                    break;
                                case "NON GRANTOR":
                                case "NONGRANTOR":
                                    // The opposite rule applies to a nongrantor trust: filling
                                    // First Name or Last Name logs suffix 44. The middle initial
                                    // is not checked.
                                    if (_AdaptedDataTable.Rows[row][COL_1023R_FIRST_NAME].ToString() != string.Empty ||
                                        _AdaptedDataTable.Rows[row][COL_1023R_LAST_NAME].ToString() != string.Empty)
                                    {
                                        // Second condition to change the error code to be 4 digits
                                        columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 44;
                                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                            row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "If the seller is a nongrantor trust then enter the name of the nongrantor in the Other Name line 1 & 2."));
                                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                                    }
                                    break;
                                // A blank trust type is allowed and means the row needs no trust
                                // check.
                                case "":
                                    break;
                                default:
                                    // Second condition to change the error code to be 4 digits
                                    columnErrorCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 5;
                                    _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, columnName,
                                        row + 2, (_AdaptedDataTable.Columns[columnName].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[row][columnName].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                    _AdaptedDataTable.Rows[row][columnName] = "<>";
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each cell from the source column to the target column, starting at startingIndex.
        /// Cells marked "&lt;&gt;" are skipped, so the target keeps whatever value it held before
        /// the call.
        /// </summary>
        private void AdaptColumn(int startingIndex, string sourceColumnName, string targetColumnName)
        {
            for (int i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(sourceColumnName, i))
                {
                    continue;
                }
                _AdaptedDataTable.Rows[i][targetColumnName] = _AdaptedDataTable.Rows[i][sourceColumnName];
            }
        }

        private void AdaptAmountWithheldColumn()
        {
            // Second condition to change the error code to be 4 digits
            int columnErrorCode = ((_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1) * 100) + 20;

            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(COL_1023R_AMOUNT_WITHHELD, i))
                {
                    continue;
                }
                // The pattern matches blank text and strings made of up to ten zeros, any dots and
                // more zeros, such as "0", "000.00" and ".". It does not match "0.01", and it does
                // not match text with spaces.
                Regex regexZeros = new Regex(@"^(|[0]{0,10}[.]*[0]*)$");

                if (regexZeros.IsMatch(_AdaptedDataTable.Rows[i][COL_1023R_AMOUNT_WITHHELD].ToString()))
                {
                    // This check logs an error but does not mark the cell with "<>". The raw value
                    // is still copied below, so later passes still see the original text.
                    _Results.Add(new ValidationResult(columnErrorCode + 1, ValidationResultState.ERROR, COL_1023R_AMOUNT_WITHHELD,
                        i + 2, (_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1), "The field " +
                        "'Amount Withheld' cannot contain a zero dollar amount.  If no tax was withheld remove the " +
                        "payee from the file."));
                }
                _AdaptedDataTable.Rows[i][COL_ADPTR_AMOUNT_WITHHELD] = _AdaptedDataTable.Rows[i][COL_1023R_AMOUNT_WITHHELD];
            }
        }

        private void AdaptAmtShouldveBeenWithheldColumn(int intTaxYear)
        {
            int columnErrorCode = ((_AdaptedDataTable.Columns[COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].Ordinal + 1) * 100) + 7;

            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // Only tax years below 2022 are checked; for later years the loop changes nothing.
                // A filled cell gets a WARNING (suffix 7) rather than an ERROR and is then
                // overwritten with "<>". Marked cells are not skipped first.
                if (intTaxYear < 2022)
                {
                    if (_AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].ToString() != string.Empty)
                    {
                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.WARNING, COL_1023R_AMT_SHLDVE_BEEN_WITHHELD,
                        (i + 2), (_AdaptedDataTable.Columns[COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].Ordinal + 1),
                        "This value (Amount that should have been withheld) should be blank for Tax Years 2020/2021 and has been removed."));
                        _AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD] = "<>";
                    }
                }
            }
        }

        /// <summary>
        /// Adds the computed columns, which have no source heading, and fills them for each seller
        /// row from its adapted amounts (a blank amount counts as 0) in the order of the form's
        /// computation lines. The Alt WH Calc Amt applies a gain rate, any rate but .0333, to a
        /// gain. The 593COM layout has no parcel number, county or property city, so those
        /// columns are added empty.
        /// </summary>
        private void AdaptComputedColumns()
        {
            foreach (string columnName in new string[] { COL_ADPTR_PARCEL_NUMBER, COL_ADPTR_PARCEL_COUNTY, COL_ADPTR_PROPERTY_CITY,
                COL_ADPTR_AMT_REALIZED, COL_ADPTR_TOTAL_DECREASES, COL_ADPTR_TENTATIVE_BASIS, COL_ADPTR_TOTAL_INCREASES_TO_BASIS,
                COL_ADPTR_ADJUSTED_BASIS, COL_ADPTR_TOTAL_BASIS, COL_ADPTR_ESTIMATED_GAIN_LOSS, COL_ADPTR_ALT_WH_CALC_AMT })
            {
                _AdaptedDataTable.Columns.Add(columnName, typeof(string));
            }

            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                DataRow row = _AdaptedDataTable.Rows[i];
                decimal amtRealized = Amount(row, COL_ADPTR_TOTAL_SALES_PRICE) - Amount(row, COL_ADPTR_SELLING_EXPENSES);
                decimal totalDecreases = Amount(row, COL_ADPTR_PAID_POINTS) + Amount(row, COL_ADPTR_DEPRECIATION) + Amount(row, COL_ADPTR_DECREASE_TO_BASIS);
                decimal tentativeBasis = Amount(row, COL_ADPTR_PURCHASE_PRICE) - totalDecreases;
                decimal totalIncreasesToBasis = Amount(row, COL_ADPTR_COST_ADDITIONS_IMPROVE) + Amount(row, COL_ADPTR_OTHER_INCREASES_TO_BASIS);
                decimal adjustedBasis = tentativeBasis + totalIncreasesToBasis;
                decimal totalBasis = adjustedBasis + Amount(row, COL_ADPTR_PASSIVE_ACTIVITY_LOSSES);
                decimal estimatedGainLoss = amtRealized - totalBasis;
                decimal rate;
                bool isGainRate = decimal.TryParse(row[COL_ADPTR_WITHHOLDING_CALCULATION].ToString(), out rate) && rate != .0333M;

                row[COL_ADPTR_AMT_REALIZED] = amtRealized;
                row[COL_ADPTR_TOTAL_DECREASES] = totalDecreases;
                row[COL_ADPTR_TENTATIVE_BASIS] = tentativeBasis;
                row[COL_ADPTR_TOTAL_INCREASES_TO_BASIS] = totalIncreasesToBasis;
                row[COL_ADPTR_ADJUSTED_BASIS] = adjustedBasis;
                row[COL_ADPTR_TOTAL_BASIS] = totalBasis;
                row[COL_ADPTR_ESTIMATED_GAIN_LOSS] = estimatedGainLoss;
                row[COL_ADPTR_ALT_WH_CALC_AMT] = isGainRate ? Math.Max(estimatedGainLoss, 0.00M) * rate : 0.00M;
            }
        }

        private static decimal Amount(DataRow row, string columnName)
        {
            string amount = row[columnName].ToString();
            return amount == string.Empty ? 0.00M : decimal.Parse(amount);
        }

        private void AdaptAddressColumns()
        {
            // The loop starts at row 0, so the agent row's address is cleaned too.
            for (int i = 0; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(COL_1023R_ADDRESS_LINE1, i))
                {
                    ClearResults(i + 2, (_AdaptedDataTable.Columns[COL_1023R_COUNTRY].Ordinal + 1), (((_AdaptedDataTable.Columns[COL_1023R_COUNTRY].Ordinal + 1) * 100) + 11));
                    continue;
                }
                else if (_AdaptedDataTable.Rows[i][COL_1023R_ADDRESS_LINE1].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_ADDRESS_LINE2].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_CITY].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_STATE].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_ZIP5].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_ZIP4].ToString() == string.Empty)
                {
                    ClearResults(i + 2, (_AdaptedDataTable.Columns[COL_1023R_COUNTRY].Ordinal + 1), (((_AdaptedDataTable.Columns[COL_1023R_COUNTRY].Ordinal + 1) * 100) + 11));
                    continue;
                }
                // Dots, commas, apostrophes and backticks are removed; for example, "12 St.
                // John's, Apt. 4" becomes "12 St Johns Apt 4". Only the adapter columns change,
                // and the uploaded text stays as it was.
                _AdaptedDataTable.Rows[i][COL_ADPTR_ADDRESS_LINE1] = _AdaptedDataTable.Rows[i][COL_1023R_ADDRESS_LINE1].ToString().Replace(".", string.Empty).Replace(",", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty);
                _AdaptedDataTable.Rows[i][COL_ADPTR_ADDRESS_LINE2] = _AdaptedDataTable.Rows[i][COL_1023R_ADDRESS_LINE2].ToString().Replace(".", string.Empty).Replace(",", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty);
                // Hyphens in the city become spaces, so "North-East" becomes "North East". State,
                // ZIP 5 and ZIP 4 are copied unchanged.
                _AdaptedDataTable.Rows[i][COL_ADPTR_CITY] = _AdaptedDataTable.Rows[i][COL_1023R_CITY].ToString().Replace("-", " ");
                _AdaptedDataTable.Rows[i][COL_ADPTR_STATE] = _AdaptedDataTable.Rows[i][COL_1023R_STATE];
                _AdaptedDataTable.Rows[i][COL_ADPTR_ZIP5] = _AdaptedDataTable.Rows[i][COL_1023R_ZIP5];
                _AdaptedDataTable.Rows[i][COL_ADPTR_ZIP4] = _AdaptedDataTable.Rows[i][COL_1023R_ZIP4];
                _AdaptedDataTable.Rows[i][COL_ADPTR_COUNTRY] = _AdaptedDataTable.Rows[i][COL_1023R_COUNTRY].ToString();
            }
        }

        private void AdaptBuyerAddressColumns()
        {
            // Works like AdaptAddressColumns but on the buyer columns. It also starts at row 0 and
            // drops only the buyer country error with suffix 11.
            for (int i = 0; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(COL_1023R_BUYER_ADDRESS, i))
                {
                    ClearResults(i + 2, (_AdaptedDataTable.Columns[COL_1023R_BUYER_COUNTRY].Ordinal + 1), (((_AdaptedDataTable.Columns[COL_1023R_BUYER_COUNTRY].Ordinal + 1) * 100) + 11));
                    continue;
                }
                else if (_AdaptedDataTable.Rows[i][COL_1023R_BUYER_ADDRESS].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_BUYER_ADDRESS2].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_BUYER_CITY].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_BUYER_STATE].ToString() == string.Empty &&
                        _AdaptedDataTable.Rows[i][COL_1023R_BUYER_ZIP].ToString() == string.Empty)
                {
                    ClearResults(i + 2, (_AdaptedDataTable.Columns[COL_1023R_BUYER_COUNTRY].Ordinal + 1), (((_AdaptedDataTable.Columns[COL_1023R_BUYER_COUNTRY].Ordinal + 1) * 100) + 11));
                    continue;
                }
                // The buyer address lines and city are cleaned the same way as the seller's, so a
                // change to one cleaning rule usually needs the same change in the other method.
                _AdaptedDataTable.Rows[i][COL_ADPTR_BUYER_ADDRESS] = _AdaptedDataTable.Rows[i][COL_1023R_BUYER_ADDRESS].ToString().Replace(".", string.Empty).Replace(",", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty);
                _AdaptedDataTable.Rows[i][COL_ADPTR_BUYER_ADDRESS2] = _AdaptedDataTable.Rows[i][COL_1023R_BUYER_ADDRESS2].ToString().Replace(".", string.Empty).Replace(",", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty);
                _AdaptedDataTable.Rows[i][COL_ADPTR_BUYER_CITY] = _AdaptedDataTable.Rows[i][COL_1023R_BUYER_CITY].ToString().Replace("-", " ");
                _AdaptedDataTable.Rows[i][COL_ADPTR_BUYER_STATE] = _AdaptedDataTable.Rows[i][COL_1023R_BUYER_STATE];
                _AdaptedDataTable.Rows[i][COL_ADPTR_BUYER_ZIP] = _AdaptedDataTable.Rows[i][COL_1023R_BUYER_ZIP];
                _AdaptedDataTable.Rows[i][COL_ADPTR_BUYER_COUNTRY] = _AdaptedDataTable.Rows[i][COL_1023R_BUYER_COUNTRY].ToString();
            }
        }

        /// <summary>
        /// True when any of Last Name, First Name or MI holds text. A value of "&lt;&gt;" also
        /// counts as text.
        /// </summary>
        private static bool IsIndividualInferred(DataRow dataRow)
        {
            return (dataRow[COL_1023R_LAST_NAME].ToString() != string.Empty || dataRow[COL_1023R_FIRST_NAME].ToString() != string.Empty || dataRow[COL_1023R_MIDDLE_INITIAL].ToString() != string.Empty);
        }

        /// <summary>
        /// True when either Other Name line holds text, with the same treatment of "&lt;&gt;" as
        /// above.
        /// </summary>
        private static bool IsOtherInferred(DataRow dataRow)
        {
            return (dataRow[COL_1023R_OTHER_NAME_LINE1].ToString() != string.Empty || dataRow[COL_1023R_OTHER_NAME_LINE2].ToString() != string.Empty);
        }

        private static bool IsTrustInferred(string s)
        {
            // Pattern to find \bTRUST\b, \bTRUSTEE\b, \bTR\b, \bTTEE\b
            Regex regexTrust = new Regex(@"(\bTRUST\b|\bTRUSTEE\b|\bTR\b|\bTTEE\b)");

            return (regexTrust.IsMatch(s));
        }

        /// <summary>
        /// Any whole value wrapped in angle brackets counts as failed, so "&lt;&gt;" and also an
        /// uploaded value such as "&lt;n/a&gt;" return true. A column name that is not in the table
        /// throws.
        /// </summary>
        private bool IsFieldInError(string columnName, int row)
        {
            bool isFieldInError = false;
            Regex regexError = new Regex(@"^<.*>$");

            if (regexError.IsMatch(_AdaptedDataTable.Rows[row][columnName].ToString()))
            {
                isFieldInError = true;
            }
            return isFieldInError;
        }

        /// <summary>
        /// Accepts only slash-separated month/day/year. "2/30/2021" fails when the DateTime
        /// constructor throws, "3-1-2021" fails because the missing parts cause an
        /// IndexOutOfRangeException, and "1/2/20" passes as year 20. Text after a third slash is
        /// ignored, so "1/2/2020/x" passes.
        /// </summary>
        private static bool DateIsValid(string dateToCheck)
        {
            int month, day, year;
            bool validDate = true;

            try
            {
                month = int.Parse(dateToCheck.Split('/')[0]);
                day = int.Parse(dateToCheck.Split('/')[1]);
                year = int.Parse(dateToCheck.Split('/')[2]);

                // The DateTime is created only to test the values: the constructor rejects a month
                // outside 1 to 12 or a day that is not in that month.
                new DateTime(year, month, day);
            }
            catch (Exception)
            {
                validDate = false;
            }
            return validDate;
        }
    }
}
