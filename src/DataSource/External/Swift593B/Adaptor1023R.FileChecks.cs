using System;
using System.Text.RegularExpressions;


namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class Adaptor1023R : IAdaptor
    {
        #region IAdaptor Members

        /// <summary>
        /// Builds a fresh result on every read, so results added after one read still show up in
        /// the next.
        /// </summary>
        public AdaptorResult AdaptorResult
        {
            get
            {
                // Runs before the collection is built, so the returned results are in the order
                // SortResults leaves _Results.
                SortResults();
                return new AdaptorResult(_AdaptedDataTable, new ValidationResultCollection(_Results));
            }
        }
        #endregion

        #region File checks
        private bool CheckWithholdingAgentRow()
        {
            /*  Getting the tax year from the file. Either explicitly the first row of Tax Year that is not zero,
                or the year from the first Closing Date (index 28 or 26).  */
            Int32 taxYear = Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString()) ? 0 : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);
            // A blank tax year gives 0, so the year is taken from the third '/'-separated part of
            // the closing date instead, e.g. "3/15/2019" gives 2019. If both cells are blank the
            // year stays 0, which is below 2020 and selects the short layout.
            if (taxYear == 0)
            {
                taxYear = Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
            }
            // Same condition as in CsvFileHasValidColumns, so the agent-row check matches the
            // layout the header check enforces. The short layout applies to years below 2020, and
            // also to later years when the file lacks the full column count and today is not past
            // date593Deadline. For example, year 2021 with 30 columns before the deadline takes
            // this branch, but after the deadline it takes the wide branch.
            if (taxYear < 2020 || ((taxYear >= 2020 && _AdaptedDataTable.Columns.Count != MAX_SWIFT593COM_COLUMNS) && DateTime.Today <= date593Deadline))
            {
                // Short-layout list: only columns that exist in the 30-column layout are named, so
                // looking up a wide-only column here cannot fail on a 30-column table.
                if (_AdaptedDataTable.Rows[0][COL_1023R_SELLER_NUMBER].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_TAX_YEAR].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_ID_NUMBER].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_FIRST_NAME].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_LAST_NAME].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_PARCEL_NUMBER].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_PARCEL_COUNTY].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_PROPERTY_ADDRESS].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_PROPERTY_CITY].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_ESCROW_EXCHANGE_NUMBER].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_CLOSING_DATE].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_TRANSACTION_TYPE].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_WITHHOLDING_CALCULATION].ToString() != "" ||
                _AdaptedDataTable.Rows[0][COL_1023R_AMOUNT_WITHHELD].ToString() != ""
                )
                {
                    // Row 2 with column 0 flags the whole agent line, not one cell; the method
                    // stops at the first non-empty cell found.
                    _Results.Add(new ValidationResult(92, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2, 0,
                                              "Unexpected data was entered on the Withholding Agent line. Enter tax form data beginning at line 3 of the file."));
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Wide-layout list: covers the seller, spouse, property, amount, buyer and
                // installment-basis columns. Any one non-empty cell fails the whole line.
                if (_AdaptedDataTable.Rows[0][COL_1023R_SELLER_NUMBER].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_TAX_YEAR].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_EXEMPTION_STATUS].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_EXEMPTION_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SELLER_TRUST_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_ID_NUMBER].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_FIRST_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_LAST_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_PROPERTY_ADDRESS].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_ESCROW_EXCHANGE_NUMBER].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_CLOSING_DATE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_TRANSACTION_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_WITHHOLDING_CALCULATION].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_TOTAL_SALES_PRICE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_OWNERSHIP_PERCENTAGE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_AMOUNT_WITHHELD].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_BUSINESS_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_FIRST_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_MI].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_LAST_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_ID_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_ID_NUMBER].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_BUS_ID_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_BUS_ID_NUMBER].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_ADDRESS].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_ADDRESS2].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_CITY].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_STATE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_ZIP].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_COUNTRY].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_PHONE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_SPOUSE_FIRST_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_SPOUSE_MI].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_SPOUSE_LAST_NAME].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_BUYER_SPOUSE_ID_NUMBER].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_PROMISSORY_NOTE_AMT].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_INSTALLMENT_AMT].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_INTEREST_RATE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_REPAYMENT_PERIOD].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_SELLING_EXPENSES].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_PURCHASE_PRICE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_PAID_POINTS].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_DEPRECIATION].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_DECREASE_TO_BASIS].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_COST_ADDITIONS_IMPROVE].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_OTHER_INCREASES_TO_BASIS].ToString() != "" ||
                    _AdaptedDataTable.Rows[0][COL_1023R_PASSIVE_ACTIVITY_LOSSES].ToString() != ""
                    )
                {
                    // Same error and position as in the short layout, so callers see one message
                    // whichever layout was chosen.
                    _Results.Add(new ValidationResult(92, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2, 0,
                                              "Unexpected data was entered on the Withholding Agent line. Enter tax form data beginning at line 3 of the file."));
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Totals the Amount Withheld column over all data rows and fails with error 96 when the
        /// total cannot be written with at most ten whole digits and two decimals. Cells with the
        /// wrong format are left out of the total, and in that case no total error is raised.
        /// </summary>
        private bool CheckBalanceDueSpecification()
        {
            // Matches an empty string or up to ten digits with an optional dot and one or two
            // decimals, the forms the field check accepts, e.g. "1500.00", "1500" and "1500.5".
            // Because the same pattern is used for the total, it also acts as the upper limit.
            Regex RegularExDataWithTwoDecimals = new Regex(@"^(|[0-9]{0,10}(\.[0-9]{1,2})?)$");

            // Starts at 0.00 (scale 2) so the total always prints with two decimals and can be
            // tested with the same pattern. Decimal addition keeps the larger scale, so 0.00 +
            // 12.50 + 3.25 prints as "15.75", and an empty column still prints "0.00" and passes.
            decimal dBalanceDue = new decimal(0, 0, 0, false, 2);
            // Stays true only while every non-empty cell matches the pattern. It decides whether
            // the total check runs at all.
            bool bCorrectdata = true;

            // Summation of Balance Due
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // Blank cells are skipped, so they add nothing and count as correct.
                if (_AdaptedDataTable.Rows[i][COL_1023R_AMOUNT_WITHHELD].ToString() != "")
                {
                    
                    // Parsing happens only after the pattern match, so decimal.Parse always sees
                    // digits with at most two decimals.
                    if (RegularExDataWithTwoDecimals.IsMatch(_AdaptedDataTable.Rows[i][COL_1023R_AMOUNT_WITHHELD].ToString()))
                        dBalanceDue += decimal.Parse(_AdaptedDataTable.Rows[i][COL_1023R_AMOUNT_WITHHELD].ToString());
                    
                    else
                    {
                        // The malformed value is left out of the sum; its own format error is
                        // expected from the per-field validation, not from this method.
                        bCorrectdata = false;
                        // We won't add the incorrect data in the dBalanceDue summation so that we get a total from 
                        // the correct values.
                    }
                    
                

                    //  The Adaptor could produce the validation errors for the FBR and check them here. Instead, the
                    //  DataFileValidation produces the error messages according to the validation rules.
                }
            }

            // Runs only when every cell was well formed. For example, 9999999999.99 + 0.01 totals
            // 10000000000.00, which has eleven whole digits, so the pattern fails and error 96 is
            // raised.
            if ((!RegularExDataWithTwoDecimals.IsMatch(dBalanceDue.ToString())) && bCorrectdata == true)
            {
                _Results.Add(new ValidationResult(96, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2, 
                    (_AdaptedDataTable.Columns[COL_1023R_AMOUNT_WITHHELD].Ordinal + 1), "The balance due amount of [" + dBalanceDue + "] exceeds 9,999,999,999.99.  Please check the values of the field 'Amount Withheld'."));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks each Amt Should've Been Withheld cell in two steps. A cell that fails the loose
        /// pattern gets format error 3, and a cell that passes it but fails the strict pattern gets
        /// error 96. Nothing is returned; results go straight into _Results.
        /// </summary>
        private void CheckAmtShouldveBeenWHSpecification()
        {
            // Loose pattern: empty, or up to eleven digits, an optional dot and up to two
            // decimals, e.g. "12345678901.50" passes while "12.345" and "1,000.00" fail.
            Regex RegularExDataWithTwoDecimals = new Regex(@"^(|[0-9]{0,11}\.?[0-9]{0,2})$");
            // Strict pattern: one to ten digits, optionally followed by a dot and up to two
            // decimals. "12345678901.50" passes the loose pattern but fails this one, so it gets
            // the limit error.
            Regex RegularExDataWithTwoDecimals2 = new Regex(@"^[0-9]{1,10}([.][0-9]{0,2})?$");

            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // Cells already marked in error by earlier validation are skipped, so one cell
                // never gets a second error from here.
                if (IsFieldInError(COL_1023R_AMT_SHLDVE_BEEN_WITHHELD, i))
                    continue;

                if (_AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].ToString() != "")
                {
                    if (!RegularExDataWithTwoDecimals.IsMatch(_AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].ToString()))
                    {
                        _Results.Add(new ValidationResult(3, ValidationResultState.ERROR, COL_1023R_AMT_SHLDVE_BEEN_WITHHELD, i + 2, 
                            (_AdaptedDataTable.Columns[COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].Ordinal + 1), "The field value [" + _AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD] + "] does not meet the field specification.  Please check the field length and format."));
                    }
                    else if (!RegularExDataWithTwoDecimals2.IsMatch(_AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].ToString()))
                    {
                        // Same error number and message as the Amount Withheld total, but tied to
                        // the offending row and cell.
                        _Results.Add(new ValidationResult(96, ValidationResultState.ERROR, COL_1023R_AMT_SHLDVE_BEEN_WITHHELD, i + 2,
                            (_AdaptedDataTable.Columns[COL_1023R_AMT_SHLDVE_BEEN_WITHHELD].Ordinal + 1), "The balance due amount of [" + _AdaptedDataTable.Rows[i][COL_1023R_AMT_SHLDVE_BEEN_WITHHELD] + "] exceeds 9,999,999,999.99.  Please check the values of the field 'Amt Should've Been Withheld'."));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the column count matches the chosen layout and every header
        /// matches its expected name. Each failure is recorded in _Results. A null table, or a
        /// wrong count, leaves the result false without any header checks.
        /// </summary>
        private bool CsvFileHasValidColumns()
        {
            bool bHasValidColumns = false;
            // The year lookup below reads Rows[1], so inside this block the table must hold at
            // least the agent row and one data row.
            if (_AdaptedDataTable != null)
            {
                /*  Getting the tax year from the file. Either explicitly the first row of Tax Year that is not zero,
                    or the year from the first Closing Date (index 28 or 26).  */
                int taxYear = Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString()) ? 0 : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);
                // Same fallback as in CheckWithholdingAgentRow: a blank tax year is replaced by
                // the year part of the row-1 closing date, and both blank gives 0.
                if (taxYear == 0)
                {
                    taxYear = Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
                }
                // Picks the short layout under the same rule as the agent-row check; otherwise the
                // wide layout with MAX_SWIFT593COM_COLUMNS columns is required.
                if (taxYear < 2020 || ((taxYear >= 2020 && _AdaptedDataTable.Columns.Count != MAX_SWIFT593COM_COLUMNS) && DateTime.Today <= date593Deadline))
                {
                    // A full-width file whose year is below 2020 is rejected here, because this
                    // branch was reached only through the year test. In that case no header check
                    // runs and the method returns false.
                    if (_AdaptedDataTable.Columns.Count == MAX_SWIFT593COM_COLUMNS && taxYear < 2020)
                    {
                        int columnErrorCode = (_AdaptedDataTable.Columns[COL_1023R_TAX_YEAR].Ordinal + 1) * 100 + 30;
                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, COL_1023R_TAX_YEAR, 3, _AdaptedDataTable.Columns[COL_1023R_TAX_YEAR].Ordinal + 1,
                                                          "Use the prior Form 593 format when the close of escrow or installment payment is in tax year 2019 and prior."));
                    }
                    else if (_AdaptedDataTable.Columns.Count < 30)
                    {
                        _Results.Add(new ValidationResult(90, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                          "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is less than the 30 required columns."));
                    }
                    else if (_AdaptedDataTable.Columns.Count > 30)
                    {
                        // Error 91 is the counterpart of 90 for too many columns. It is reached
                        // for short-layout files with a count other than 30 and
                        // MAX_SWIFT593COM_COLUMNS, because a full-width count was handled above.
                        _Results.Add(new ValidationResult(91, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                          "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is greater than the 30 required columns."));
                    }
                    else if (_AdaptedDataTable.Columns.Count == 30)
                    {
                        // Each header is compared at a fixed ordinal, so a reordered file fails
                        // even if all names are present.
                        bHasValidColumns = ColumnHeaderIsValid(0, COL_1023R_SELLER_NUMBER);
                        // The call comes before && so every header is still checked and reported
                        // after an earlier mismatch. Writing bHasValidColumns first would
                        // short-circuit and hide later header errors.
                        bHasValidColumns = ColumnHeaderIsValid(1, COL_1023R_TAX_YEAR) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(2, COL_1023R_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(3, COL_1023R_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(4, COL_1023R_FIRST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(5, COL_1023R_MIDDLE_INITIAL) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(6, COL_1023R_LAST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(7, COL_1023R_OTHER_NAME_LINE1) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(8, COL_1023R_OTHER_NAME_LINE2) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(9, COL_1023R_SPOUSE_RDP_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(10, COL_1023R_SPOUSE_RDP_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(11, COL_1023R_SPOUSE_RDP_FIRST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(12, COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(13, COL_1023R_SPOUSE_RDP_LAST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(14, COL_1023R_ADDRESS_LINE1) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(15, COL_1023R_ADDRESS_LINE2) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(16, COL_1023R_CITY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(17, COL_1023R_STATE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(18, COL_1023R_ZIP5) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(19, COL_1023R_ZIP4) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(20, COL_1023R_COUNTRY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(21, COL_1023R_PARCEL_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(22, COL_1023R_PARCEL_COUNTY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(23, COL_1023R_PROPERTY_ADDRESS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(24, COL_1023R_PROPERTY_CITY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(25, COL_1023R_ESCROW_EXCHANGE_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(26, COL_1023R_CLOSING_DATE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(27, COL_1023R_TRANSACTION_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(28, COL_1023R_WITHHOLDING_CALCULATION) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(29, COL_1023R_AMOUNT_WITHHELD) && bHasValidColumns;
                    }
                }
                else
                {
                    // Wide layout: here a wrong count only records error 90 or 91; the exact-count
                    // test below then skips the header checks and the method returns false.
                    if (_AdaptedDataTable.Columns.Count < MAX_SWIFT593COM_COLUMNS)
                    {
                        _Results.Add(new ValidationResult(90, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                          "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is less than the 67 required columns."));
                    }
                    else if (_AdaptedDataTable.Columns.Count > MAX_SWIFT593COM_COLUMNS)
                    {
                        _Results.Add(new ValidationResult(91, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                          "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is greater than the 67 required columns."));
                    }
                    // A separate if rather than else-if, but it can only be true when neither
                    // count error above was recorded.
                    if (_AdaptedDataTable.Columns.Count == MAX_SWIFT593COM_COLUMNS)
                    {
                        // Same accumulate-after-call pattern as the short layout, over all
                        // MAX_SWIFT593COM_COLUMNS fixed ordinals from 0 to 66.
                        bHasValidColumns = ColumnHeaderIsValid(0, COL_1023R_SELLER_NUMBER);
                        bHasValidColumns = ColumnHeaderIsValid(1, COL_1023R_TAX_YEAR) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(2, COL_1023R_EXEMPTION_STATUS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(3, COL_1023R_EXEMPTION_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(4, COL_1023R_REMITTER_ENTITY_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(5, COL_1023R_SELLER_TRUST_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(6, COL_1023R_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(7, COL_1023R_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(8, COL_1023R_FIRST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(9, COL_1023R_MIDDLE_INITIAL) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(10, COL_1023R_LAST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(11, COL_1023R_OTHER_NAME_LINE1) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(12, COL_1023R_OTHER_NAME_LINE2) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(13, COL_1023R_SPOUSE_RDP_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(14, COL_1023R_SPOUSE_RDP_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(15, COL_1023R_SPOUSE_RDP_FIRST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(16, COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(17, COL_1023R_SPOUSE_RDP_LAST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(18, COL_1023R_ADDRESS_LINE1) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(19, COL_1023R_ADDRESS_LINE2) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(20, COL_1023R_CITY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(21, COL_1023R_STATE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(22, COL_1023R_ZIP5) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(23, COL_1023R_ZIP4) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(24, COL_1023R_COUNTRY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(25, COL_1023R_PHONE_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(26, COL_1023R_PROPERTY_ADDRESS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(27, COL_1023R_ESCROW_EXCHANGE_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(28, COL_1023R_CLOSING_DATE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(29, COL_1023R_AMT_SHLDVE_BEEN_WITHHELD) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(30, COL_1023R_TRANSACTION_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(31, COL_1023R_WITHHOLDING_CALCULATION) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(32, COL_1023R_TOTAL_SALES_PRICE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(33, COL_1023R_OWNERSHIP_PERCENTAGE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(34, COL_1023R_AMOUNT_WITHHELD) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(35, COL_1023R_BUYER_BUSINESS_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(36, COL_1023R_BUYER_FIRST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(37, COL_1023R_BUYER_MI) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(38, COL_1023R_BUYER_LAST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(39, COL_1023R_BUYER_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(40, COL_1023R_BUYER_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(41, COL_1023R_BUYER_BUS_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(42, COL_1023R_BUYER_BUS_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(43, COL_1023R_BUYER_ADDRESS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(44, COL_1023R_BUYER_ADDRESS2) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(45, COL_1023R_BUYER_CITY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(46, COL_1023R_BUYER_STATE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(47, COL_1023R_BUYER_ZIP) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(48, COL_1023R_BUYER_COUNTRY) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(49, COL_1023R_BUYER_PHONE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(50, COL_1023R_BUYER_SPOUSE_FIRST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(51, COL_1023R_BUYER_SPOUSE_MI) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(52, COL_1023R_BUYER_SPOUSE_LAST_NAME) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(53, COL_1023R_BUYER_SPOUSE_ID_TYPE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(54, COL_1023R_BUYER_SPOUSE_ID_NUMBER) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(55, COL_1023R_PROMISSORY_NOTE_AMT) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(56, COL_1023R_INSTALLMENT_AMT) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(57, COL_1023R_INTEREST_RATE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(58, COL_1023R_REPAYMENT_PERIOD) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(59, COL_1023R_SELLING_EXPENSES) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(60, COL_1023R_PURCHASE_PRICE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(61, COL_1023R_PAID_POINTS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(62, COL_1023R_DEPRECIATION) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(63, COL_1023R_DECREASE_TO_BASIS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(64, COL_1023R_COST_ADDITIONS_IMPROVE) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(65, COL_1023R_OTHER_INCREASES_TO_BASIS) && bHasValidColumns;
                        bHasValidColumns = ColumnHeaderIsValid(66, COL_1023R_PASSIVE_ACTIVITY_LOSSES) && bHasValidColumns;

                    }
                }
            }
            return bHasValidColumns;
        }

        /// <summary>
        /// Accepts only 30 or MAX_SWIFT593COM_COLUMNS columns. It then checks the tax year, closing
        /// date and amount withheld formats and requires each data row to have a tax year or a
        /// closing date. Returns false on any failure, recording the causes in _Results.
        /// </summary>
        private bool IsValidColumns()
        {
            // taxYearValid, dateValid and amountWithheldValid each become false when any row holds
            // an earlier error in that column.
            bool validCol = true, taxYearValid = true, dateValid = true, amountWithheldValid = true;

            // Counts between 31 and one less than MAX_SWIFT593COM_COLUMNS fall through to the
            // "less than 67" error, and larger counts to the "greater than" error.
            if (_AdaptedDataTable.Columns.Count != 30 && !(_AdaptedDataTable.Columns.Count == MAX_SWIFT593COM_COLUMNS))
            {
                if (_AdaptedDataTable.Columns.Count < 30)
                {
                    _Results.Add(new ValidationResult(90, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                      "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is less than the 30 required columns."));
                    validCol = false;
                }
                else if (_AdaptedDataTable.Columns.Count < MAX_SWIFT593COM_COLUMNS)
                {
                    // Here the count is above 30 but below the full width, so it is measured
                    // against the wide layout.
                    _Results.Add(new ValidationResult(90, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                      "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is less than the 67 required columns."));
                    validCol = false;
                }
                else if (_AdaptedDataTable.Columns.Count > MAX_SWIFT593COM_COLUMNS)
                {
                    _Results.Add(new ValidationResult(91, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0,
                                                      "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count + "], is greater than the 67 required columns."));
                    validCol = false;
                }
            }
            else
            {
                // These are the same validations as done in the DataFileValidation.  These validations are done now to 
                //  indicate that there is an entry error when we look for other errors in the file.
                CheckFieldSpecification(1, COL_1023R_TAX_YEAR, new Regex(@"^(|[0-9]{4})$"));
                // Closing date must look like m/d/yyyy with one or two digit month and day; the
                // second pattern accepts an empty cell.
                CheckFieldSpecification(1, COL_1023R_CLOSING_DATE, new Regex(@"^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$"), new Regex(@"^$"));
                // Amount Withheld is tested against a form with one or two decimals and a
                // whole-number form of up to ten digits, each also accepting empty.
                CheckFieldSpecification(1, COL_1023R_AMOUNT_WITHHELD, new Regex(@"^(|[0-9]{0,10}\.[0-9]{1,2})$"), new Regex(@"^(|[0-9]{1,10})$"));


                // Each scan stops at the first row whose field was marked in error, since one
                // error is enough to fail that field.
                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    if (IsFieldInError(COL_1023R_TAX_YEAR, i))
                    {
                        taxYearValid = false;
                        break;
                    }
                }

                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    if (IsFieldInError(COL_1023R_CLOSING_DATE, i))
                    {
                        dateValid = false;
                        break;
                    }
                }

                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    if (IsFieldInError(COL_1023R_AMOUNT_WITHHELD, i))
                    {
                        amountWithheldValid = false;
                        break;
                    }
                }

                // Leaves before the empty-field scan, so rows missing both year and date are not
                // reported while a format error exists in these columns.
                if (!taxYearValid || !dateValid || !amountWithheldValid)
                {
                    validCol = false;
                    return validCol;
                }

                // This base value is replaced before any use, because each empty-row error sets
                // its own number.
                int columnErrorCode = (_AdaptedDataTable.Columns[COL_1023R_TAX_YEAR].Ordinal + 1) * 100;
                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    // Only a row with both cells blank fails; either value alone is enough,
                    // because the year can be taken from the closing date.
                    if (_AdaptedDataTable.Rows[i][COL_1023R_TAX_YEAR].ToString().Trim() == string.Empty && _AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString().Trim() == string.Empty)
                    {
                        // 1-based tax year column times 100 plus 12, e.g. ordinal 1 gives 212; one
                        // error is added per offending row and the scan continues.
                        columnErrorCode = (_AdaptedDataTable.Columns[COL_1023R_TAX_YEAR].Ordinal + 1) * 100 + 12;

                        _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR, COL_1023R_TAX_YEAR, i + 2, _AdaptedDataTable.Columns[COL_1023R_TAX_YEAR].Ordinal + 1,
                                                          "The required field is empty."));

                            validCol = false;
                        
                    }
                }
            }
            return validCol;
        }

        private bool ColumnHeaderIsValid(int columnOrdinal, string columnName)
        {
            // The error number encodes the column: 1-based position times 100 plus 93, e.g.
            // ordinal 2 gives 393.
            int columnErrorCode = (columnOrdinal + 1) * 100 + 93;
            bool valid = false;

            // Exact, case-sensitive comparison first; only if that fails is a lower-cased
            // comparison tried.
            if (_AdaptedDataTable.Columns[columnOrdinal].ColumnName == columnName)
                valid = true;
            else if (_AdaptedDataTable.Columns[columnOrdinal].ColumnName.ToLower() == columnName.ToLower())
            {
                // The header is correct but is the wrong case so we replace it with the correct case.
                _AdaptedDataTable.Columns[columnOrdinal].ColumnName = columnName;
                // The rename changes the table itself, so later reads of ColumnName see the
                // expected spelling.
                valid = true;
            }
            else
                _Results.Add(new ValidationResult(columnErrorCode, ValidationResultState.ERROR,
                                                  columnName, 1, columnOrdinal + 1, "The column header [" + _AdaptedDataTable.Columns[columnOrdinal].ColumnName + "] is different from the expected column header [" + columnName + "]."));

            // False only when the names differ beyond letter case.
            return valid;
        }

        /// <summary>
        /// True when the table exists and holds more than one row, meaning at least one data row
        /// beyond the withholding agent row at index 0.
        /// </summary>
        private bool CsvFileContainsBs()
        {
            
            if (_AdaptedDataTable != null)
            {
                // A table holding only the agent row gives false, and so does a null table.
                if (_AdaptedDataTable.Rows.Count > 1)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        #endregion
    }
}
