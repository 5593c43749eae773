/*
 * Validates and copies the buyer, buyer spouse and business buyer columns of each data row in
 * _AdaptedDataTable, then tidies the results afterwards. Every method walks the rows from index 1
 * and reads the source COL_1023R_ columns. Failures are added to the shared _Results list, and
 * accepted values are copied into the matching COL_ADPTR_ columns. Checks on a field are skipped
 * when IsFieldInError already reports a result for that field and row, so earlier checks take
 * priority. Each error code is the column's one-based ordinal times 100 plus an offset that names
 * the rule, and the reported row is i + 2.
 */
using System;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class Adaptor1023R : IAdaptor
    {
        /// <summary>
        /// Copies a non-blank buyer spouse ID number into the adapter column and requires it to be
        /// exactly 9 characters. A blank number is only checked against its ID type, and nothing is
        /// copied for it.
        /// </summary>
        private void AdaptBuyerSpouseIdColumns()
        {
            // modify the index's first digit and add 20 to normalize for v1640 vs swift.
            int errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER].Ordinal + 1) * 100 + 20;
            int taxYear = Convert.ToInt32((String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][Adaptor1023R.COL_1023R_TAX_YEAR].ToString())) ? 0 : _AdaptedDataTable.Rows[1][Adaptor1023R.COL_1023R_TAX_YEAR]);
            // Row 0 is never validated; data row i is reported as row i + 2, so row index 1 shows
            // up as row 3.
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // If there are already errors on same field and row, do not add error or set to blank
                if (this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER, i))
                {
                    // do nothing
                }
                // If the number is blank the Id type must be blank
                else if (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER].ToString() == string.Empty)
                {
                    // The blank-number rule accepts a blank type or exactly "None", and the match
                    // is case-sensitive, so "NONE" or "none" next to a blank number still raises
                    // the error below.
                    if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString() != string.Empty) &&
                        (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString() != "None"))
                    {
                        // The result is keyed to the type column, not the number column. For
                        // example, if the type column has ordinal 6, the code is (6 + 1) * 100 +
                        // 22 = 722, reported at column 7.
                        errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].Ordinal + 1) * 100 + 22;
                        _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE, i + 2,
                                (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].Ordinal + 1),
                                "When the field 'Buyer Spouse ID Number' is left blank the 'Buyer Spouse ID Type' field must also be blank."));
                    }
                }
                else
                {
                    // The copy happens before the length check, so a number with the wrong length
                    // is still carried into the adapter column alongside its error.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_SPOUSE_ID_NUMBER] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER];
                    int iLength = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_SPOUSE_ID_NUMBER].ToString().Length;
                    // The length is taken from the value's string form, and it must be 9 whatever
                    // the spouse ID type says. For example, "12345678" has length 8 and gets
                    // offset 21.
                    if (iLength != 9)
                    {
                        errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER].Ordinal + 1) * 100 + 21;
                        _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER, i + 2,
                                (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER].Ordinal + 1),
                                "The field 'Buyer Spouse ID Number' must be 9 digits when the 'Buyer Spouse ID Type' is SSN/ITIN."));
                    }
                }
            }
        }

        /// <summary>
        /// Validates the business buyer ID number against its ID type, with one of two rule sets
        /// chosen by the tax year. It copies the number into the adapter column when it is not
        /// blank, and copies the type for every row whose number field is not already in error.
        /// </summary>
        private void AdaptBuyerBUSIdColumns()
        {
            // modify the index's first digit and add 20 to normalize for v1640 vs swift.
            int errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].Ordinal + 1) * 100 + 20;
            // The tax year is read once, from row index 1, and governs every row. A blank value
            // becomes 0, which falls into the rule set for 2021 and earlier.
            int taxYear = Convert.ToInt32((String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][Adaptor1023R.COL_1023R_TAX_YEAR].ToString())) ? 0 : _AdaptedDataTable.Rows[1][Adaptor1023R.COL_1023R_TAX_YEAR]);
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // If there are already errors on same field and row, do not add error or set to blank
                if (this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER, i))
                {
                    // do nothing
                }
                else
                {
                    // With a blank number, only the type is checked, against the same
                    // blank-or-exact-"None" rule as the other ID methods.
                    if (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].ToString() == string.Empty)
                    {
                        // If the number is blank the Id type must be blank
                        if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString() != string.Empty) &&
                            (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString() != "None"))
                        {
                            errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].Ordinal + 1) * 100 + 22;
                            _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE, i + 2,
                                    (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].Ordinal + 1),
                                    "When the field 'Buyer BUS ID Number' is left blank the 'Buyer BUS ID Type' field must also be blank."));
                        }
                    }
                    else if (taxYear <= 2021)
                    {
                        // test base on tax year < 2022
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUS_ID_NUMBER] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER];
                        // Rules for 2021 and earlier, as traced through the condition: length 7
                        // passes only with CACORP or NONE, 9 only with FEIN or NONE, and 12 only
                        // with SOSL or NONE. Lengths 1–6, 8, 10 and 11 pass only with UNKNOWN.
                        // Types are compared upper-cased. For example, "1234567" with type sosl
                        // has length 7 and type SOSL, so it is flagged.
                        int iLength = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUS_ID_NUMBER].ToString().Length;
                        if (   (   iLength != 0
                                && (   iLength  <= 6
                                    || iLength == 8
                                    || iLength == 10
                                    || iLength == 11)
                                && (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "UNKNOWN"))
                            || (   iLength == 7
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "CACORP"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE")
                            || (iLength == 9 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "CACORP")
                            || (iLength == 12 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "CACORP")
                            || (   iLength == 12
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "SOSL"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE")
                            || (iLength == 7 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "SOSL")
                            || (iLength == 9 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "SOSL")
                            || (   iLength == 9
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "FEIN"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE")
                            || (iLength == 7 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "FEIN")
                            || (iLength == 12 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "FEIN"))
                        {
                            // Offset 39 marks a failure under the rule set for 2021 and earlier,
                            // and offset 40 marks the same kind of failure under the rules from
                            // 2022 on.
                            errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].Ordinal + 1) * 100 + 39;
                            _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER, i + 2,
                                    (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].Ordinal + 1),
                                    "The field 'Buyer BUS ID Number' must be 9 digits when the 'Buyer BUS ID Type' is SSN/ITIN, TPID, or FEIN, 7 digits when CACORP, and 12 digits when SOSL."));
                        }
                    }
                    else if (taxYear >= 2022)
                    {
                        // test base on tax year >= 2022
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUS_ID_NUMBER] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER];
                        // Rules from 2022 on: the same as before, except that length 7 and length
                        // 12 each pass with either CACORP or SOSL, or NONE. Length 9 still passes
                        // only with FEIN or NONE, and the other short lengths only with UNKNOWN.
                        // For example, "123456789012" with CACORP now passes, while "123456789"
                        // with CACORP still fails.
                        int iLength = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUS_ID_NUMBER].ToString().Length;
                        if ((   iLength != 0
                                && (   iLength <= 6
                                    || iLength == 8
                                    || iLength == 10
                                    || iLength == 11)
                                && (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "UNKNOWN"))
                            || (   iLength == 7
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "CACORP"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "SOSL"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE")
                            || (iLength == 9 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "CACORP")
                            || (iLength == 12
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "SOSL"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "CACORP"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE")
                            || (iLength == 9 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "SOSL")
                            || (   iLength == 9
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "FEIN"
                                && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE")
                            || (iLength == 7 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "FEIN")
                            || (iLength == 12 && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() == "FEIN"))
                        {
                            // Same column and row as the 2021 result; only the offset and the
                            // message differ.
                            errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].Ordinal + 1) * 100 + 40;
                            _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER, i + 2,
                                    (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].Ordinal + 1),
                                    "The field 'Buyer BUS ID Number' must be 9 digits when the 'Buyer BUS ID Type' is SSN/ITIN, TPID, or FEIN, and 7 or 12 digits when CACORP or SOSL."));
                        }
                    }

                    // The type is copied whatever happened above, including rows where the number
                    // was blank or failed the length rules, so the adapter column always mirrors
                    // the source type.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUS_ID_TYPE] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE];
                }
            }
        }

        /// <summary>
        /// Validates the buyer's personal ID number. A blank number requires a blank or "None"
        /// type, and a non-blank number is copied and must be 9 characters long. The type is then
        /// copied for every row whose number is not already in error.
        /// </summary>
        private void AdaptBuyerIdColumns()
        {
            // modify the index's first digit and add 20 to normalize for v1640 vs swift.
            int errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_NUMBER].Ordinal + 1) * 100 + 20;
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // If there are already errors on same field and row, do not add error or set to blank
                if (this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_ID_NUMBER, i))
                {
                    // do nothing
                }
                else
                {
                    // Only the number's own error state gates this branch. An existing error on
                    // the type column does not stop a second result being added here.
                    if (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_NUMBER].ToString() == string.Empty)
                    {
                        // If the number is blank the Id type must be blank
                        if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE].ToString() != string.Empty) &&
                            (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE].ToString() != "None"))
                        {
                            errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_TYPE].Ordinal + 1) * 100 + 22;
                            _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_ID_TYPE, i + 2,
                                    (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_TYPE].Ordinal + 1),
                                    "When the field 'Buyer ID Number' is left blank the 'Buyer ID Type' field must also be blank."));
                        }
                    }
                    else
                    {
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_ID_NUMBER] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_NUMBER];
                        int iLength = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_ID_NUMBER].ToString().Length;
                        // For example, "12345678901" has length 11 and gets offset 21 on the
                        // number column, regardless of the buyer ID type.
                        if (iLength != 9)
                        {
                            errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_NUMBER].Ordinal + 1) * 100 + 21;
                            _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_ID_NUMBER, i + 2,
                                    (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_NUMBER].Ordinal + 1),
                                    "The field 'Buyer ID Number' must be 9 digits when the 'Buyer ID Type' is SSN/ITIN."));
                        }
                    }

                    // Copied even when the number was blank, so a "None" type reaches the adapter
                    // column until DeleteWarningMessage blanks it.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_ID_TYPE] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE];
                }
            }
        }

        /// <summary>
        /// Checks that the spouse's first and last names are given together and that the spouse ID
        /// type is not a business type. It then copies the first name, middle initial and last name
        /// into the adapter columns for every row.
        /// </summary>
        private void AdaptBuyerSpouseNameColumns()
        {
            // modify the index's first digit and add 20 to normalize for v1640 vs swift.
            int errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME].Ordinal + 1) * 100 + 20;
            // The two name checks are exclusive, so a row yields at most one name-pairing error.
            // The ID type check below runs independently and can add a second result for the same
            // row.
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // test if first name not empty but last name is empty
                if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME].ToString() != string.Empty) &&
                    (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME].ToString() == string.Empty) &&
                    !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME, i))
                {
                    // The error is placed on the empty last-name column with offset 24, though it
                    // is gated by the error state of the filled first-name column.
                    errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME].Ordinal + 1) * 100 + 24;
                    _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME, i + 2,
                            (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME].Ordinal + 1),
                            "The field 'Buyer Spouse Last Name' cannot be empty when the 'Buyer Spouse First Name' field has a value."));
                }
                // test if last name but first name empty
                else if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME].ToString() == string.Empty) &&
                         (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME].ToString() != string.Empty) &&
                         !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME, i))
                {
                    // Mirrors the case above: offset 23 is placed on the empty first-name column,
                    // gated by the last-name column's error state.
                    errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME].Ordinal + 1) * 100 + 23;
                    _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME, i + 2,
                            (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME].Ordinal + 1),
                            "The field 'Buyer Spouse First Name' cannot be empty when the 'Buyer Spouse Last Name' field has a value."));
                }

                // The comparison is upper-cased, so "fein" or "Sosl" is rejected too. Any other
                // value, including blank, "None" or an unrecognised type, passes this check.
                if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString().ToUpper() == "CACORP"
                    || _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString().ToUpper() == "FEIN"
                    || _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString().ToUpper() == "SOSL")
                    && !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE, i))
                {
                    // Offset 26 on the spouse ID type column. For example, ordinal 12 gives 1326.
                    errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].Ordinal + 1) * 100 + 26;
                    _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE, i + 2,
                        (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].Ordinal + 1),
                        "The field 'Buyer Spouse ID Type' must be SSN, ITIN or left blank."));
                }


                // The copy is unconditional, so names are carried into the adapter columns even
                // when one of the errors above was recorded.
                _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_SPOUSE_FIRST_NAME] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_FIRST_NAME];
                _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_SPOUSE_MI] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_MI];
                _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_SPOUSE_LAST_NAME] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_LAST_NAME];
            }
        }


        /// <summary>
        /// Requires a business name to be paired with a business-type ID. The name is copied into
        /// the adapter column unless the name field already has an error.
        /// </summary>
        private void AdaptBuyerBUSNameColumns()
        {
            // modify the index's first digit and add 20 to normalize for v1640 vs swift.
            int errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUSINESS_NAME].Ordinal + 1) * 100 + 20;
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // If there are already errors on same field and row, do not add error or set to blank
                if (this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_BUSINESS_NAME, i))
                {
                    // do nothing
                }
                else
                {
                    // test if Buyer Business Name is not empty and buyer bus id type is not cacorp or fein or unknown.
                    if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUSINESS_NAME].ToString() != string.Empty) &&
                        (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "CACORP") &&
                        (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "FEIN") &&
                        (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "UNKNOWN") &&
                        (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "NONE") &&
                        (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString().ToUpper() != "SOSL") &&
                        !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE, i))
                    {
                        // Offset 41 on the business ID type column. For example, a type column
                        // ordinal of 8 gives (8 + 1) * 100 + 41 = 941.
                        errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].Ordinal + 1) * 100 + 41;
                        _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE, i + 2,
                                (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].Ordinal + 1),
                                "The field 'Buyer BUS ID Type' must be a FEIN, CACORP, or SOSL when 'Buyer Business Name' field is entered."));
                    }

                    // The name is copied whether or not the type error above was raised.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUSINESS_NAME] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUSINESS_NAME];
                }
            }
        }

        /// <summary>
        /// Applies the same first-and-last-name pairing and non-business ID type checks as
        /// AdaptBuyerSpouseNameColumns, but to the main buyer columns. It copies the first name,
        /// middle initial and last name into the adapter columns for every row.
        /// </summary>
        private void AdaptBuyerNameColumns()
        {
            // modify the index's first digit and add 20 to normalize for v1640 vs swift.
            int errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_FIRST_NAME].Ordinal + 1) * 100 + 20;
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // test if first name not empty but last name is empty
                if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_FIRST_NAME].ToString() != string.Empty) &&
                    (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_LAST_NAME].ToString() == string.Empty) &&
                    !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_FIRST_NAME, i))
                {
                    // A first name without a last name puts offset 24 on the last-name column. For
                    // example, a last-name ordinal of 2 gives 324.
                    errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_LAST_NAME].Ordinal + 1) * 100 + 24;
                    _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_LAST_NAME, i + 2,
                            (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_LAST_NAME].Ordinal + 1),
                            "The field 'Buyer Last Name' cannot be empty when the 'Buyer First Name' field has a value."));
                }
                // test if last name but first name empty
                else if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_FIRST_NAME].ToString() == string.Empty) &&
                         (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_LAST_NAME].ToString() != string.Empty) &&
                         !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_LAST_NAME, i))
                {
                    // A last name without a first name puts offset 23 on the first-name column,
                    // reported at that column's one-based position.
                    errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_FIRST_NAME].Ordinal + 1) * 100 + 23;
                    _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_FIRST_NAME, i + 2,
                            (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_FIRST_NAME].Ordinal + 1),
                            "The field 'Buyer First Name' cannot be empty when the 'Buyer Last Name' field has a value."));
                }

                // test if there are non-person id type in individual, CACORP or FEIN
                if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE].ToString().ToUpper() == "CACORP"
                    || _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE].ToString().ToUpper() == "FEIN"
                    || _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE].ToString().ToUpper() == "SOSL")
                    && !this.IsFieldInError(Adaptor1023R.COL_1023R_BUYER_ID_TYPE, i))
                {
                    // Offset 26 on the buyer ID type column. Only CACORP, FEIN or SOSL in any
                    // letter case trigger it.
                    errorCodeBase = (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_TYPE].Ordinal + 1) * 100 + 26;
                    _Results.Add(new ValidationResult(errorCodeBase, ValidationResultState.ERROR, Adaptor1023R.COL_1023R_BUYER_ID_TYPE, i + 2,
                        (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_TYPE].Ordinal + 1),
                        "The field 'Buyer ID Type' must be SSN, ITIN or left blank."));
                }


                // Copied for every row, regardless of any errors recorded in this method or
                // earlier.
                _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_FIRST_NAME] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_FIRST_NAME];
                _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_MI] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_MI];
                _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_LAST_NAME] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_LAST_NAME];
            }
        }

        /// <summary>
        /// For each of the three ID pairs, a row whose type is exactly "None" and whose number is
        /// blank has its result with offset 11 removed for that type cell. The type is then blanked
        /// and the value mirrored into the adapter type column. The business-name check accepts
        /// "NONE" but not a blank type, so whether that check sees "None" or an empty type depends
        /// on which of the two runs first.
        /// </summary>
        private void DeleteWarningMessage()
        {
            // Uses the same row range and i + 2 row numbering as the validation methods, so
            // ClearResults targets the same cells they reported.
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // Delete Buyer Id Number warning if Buyer Id Number is blank and Buyer Id Type is 'None'
                if  ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE].ToString() == "None") &&
                    (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_NUMBER].ToString() == string.Empty))
                {
                    // clear warning
                    this.ClearResults(i + 2, _AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_TYPE].Ordinal + 1, (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_ID_TYPE].Ordinal + 1) * 100 + 11);
                    // set to blank
                    this.AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE] = "";
                    // The adapter type column is refreshed from the source column after the
                    // blanking above, so AdaptBuyerIdColumns' earlier copy of "None" is
                    // overwritten.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_ID_TYPE] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_ID_TYPE];
                }

                // Delete Buyer Bus Id Number warning if Buyer Bus Id Number is blank and Buyer Bus Id Type is 'None'
                if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].ToString() == "None") &&
                    (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_NUMBER].ToString() == string.Empty))
                {
                    // clear warning
                    this.ClearResults(i + 2, _AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].Ordinal + 1, (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE].Ordinal + 1) * 100 + 11);
                    // set to blank
                    this.AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE] = "";
                    // Same refresh for the business ID type, replacing the copy made in
                    // AdaptBuyerBUSIdColumns.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_BUS_ID_TYPE] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_BUS_ID_TYPE];
                }

                // Delete Buyer SpouseId Number warning if Buyer SpouseId Number is blank and Buyer SpouseId Type is 'None'
                if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].ToString() == "None") &&
                    (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_NUMBER].ToString() == string.Empty))
                {
                    // clear warning
                    this.ClearResults(i + 2, _AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].Ordinal + 1, (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE].Ordinal + 1) * 100 + 11);
                    // set to blank
                    this.AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE] = "";
                    // Same refresh for the spouse ID type. Earlier in this document it was only
                    // validated and never copied.
                    _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_BUYER_SPOUSE_ID_TYPE] = _AdaptedDataTable.Rows[i][Adaptor1023R.COL_1023R_BUYER_SPOUSE_ID_TYPE];
                }
            }
        }

        /// <summary>
        /// Works only on the adapter columns. Rows marked as an other name lose any spouse/RDP data
        /// there and get one warning each, while the source COL_1023R_ columns keep their values.
        /// </summary>
        private void DeleteOtherNameSpouses()
        {
            // clear the spouse/RDP fields given for an other name and warn about it
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; ++i)
            {
                // The marker comparison is exact and case-sensitive, so only an uppercase "O"
                // selects the row.
                if (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_INDIVIDUAL_OTHER].ToString() == "O")
                {
                    // Any non-empty spouse/RDP number, first name, middle initial or last name
                    // triggers the warning. So does a type that is neither blank nor "None" in any
                    // letter case, so a row holding only a "None" type is left untouched.
                    if ((_AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_ID_NUMBER].ToString() != string.Empty)
                        || (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_ID_TYPE].ToString() != string.Empty
                            && _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_ID_TYPE].ToString().ToUpper() != "NONE")
                        || (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_FIRST_NAME].ToString() != string.Empty)
                        || (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_MIDDLE_INITIAL].ToString() != string.Empty)
                        || (_AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_LAST_NAME].ToString() != string.Empty))
                    {
                        // This code is the column's one-based ordinal times 1000, with no offset,
                        // unlike the error codes above. For example, ordinal 14 gives 15000. Only
                        // one warning is added per row, however many spouse fields were filled.
                        _Results.Add(new ValidationResult((_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_SPOUSE_RDP_ID_NUMBER].Ordinal + 1) * 1000, ValidationResultState.WARNING, Adaptor1023R.COL_1023R_SPOUSE_RDP_ID_NUMBER, i + 2,
                                (_AdaptedDataTable.Columns[Adaptor1023R.COL_1023R_SPOUSE_RDP_ID_NUMBER].Ordinal + 1),
                                "An Other Name cannot specify Spouse/RDP fields.  The Spouse/RDP fields will be ignored."));

                        // All five spouse/RDP adapter fields are blanked together, including any
                        // that were already empty, so no partial spouse data remains for the row.
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_ID_NUMBER] = string.Empty;
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_ID_TYPE] = string.Empty;
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_FIRST_NAME] = string.Empty;
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_MIDDLE_INITIAL] = string.Empty;
                        _AdaptedDataTable.Rows[i][Adaptor1023R.COL_ADPTR_SPOUSE_RDP_LAST_NAME] = string.Empty;
                    }
                }
            }
        }
    }
}
