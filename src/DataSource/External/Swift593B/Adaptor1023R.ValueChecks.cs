/*
 * Validates and normalises cells of the adapted data table in place, and records every problem in
 * _Results as a per-cell ValidationResult with an error or warning state. Each check walks rows
 * from a starting index and skips cells that IsFieldInError reports as already failed, so the
 * order of calls matters: a cell flagged by an earlier check is not examined by later ones. Failed
 * cells are marked by wrapping the value in angle brackets or writing "<>". Rule IDs are always
 * (column ordinal + 1) * 100 plus a per-check offset. Row index i is always reported as row i + 2.
 * Row 0 is handled apart from rows 1 onward.
 */
using System;
using System.Text.RegularExpressions;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class Adaptor1023R : IAdaptor
    {
        /// <summary>
        /// Resolves each cell of a coded column to a member of enumType, by exact lookup or, when
        /// similarity is below 1, by approximate Match within maxOffset. A matched cell is
        /// rewritten to the member's Value, or to its Name for the withholding calculation column.
        /// An unmatched cell either gets defaultEnum or is reported as an unaccepted value. For
        /// example, a column at ordinal 6 reports rule 704 when there is no default, 705 when the
        /// default is applied and 706 when a similar value is used.
        /// </summary>
        private void CheckFieldSpecification(Int32 startingIndex, String columnName, Type enumType, System.Enum defaultEnum, Single similarity, Int32? maxOffset)
        {
            // Example: a column at ordinal 3 gives (3 + 1) * 100 + 4 = 404. Later branches
            // recompute this with offsets 5 and 6.
            Int32 validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 4;
            // The tax year is always taken from row 1, never from the row being checked, so the
            // table needs at least two rows. An empty cell counts as 0.
            Int32 taxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString()) ? 0 : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);

            if (taxYear == 0)
            {
                // Falls back to the third slash-separated part of row 1's closing date, so
                // "03/15/2021" gives 2021. The value must contain at least two slashes, or
                // indexing [2] throws.
                taxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
            }
            
            Boolean similar = false;
            System.Enum givenDefault = defaultEnum;
            for (Int32 i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // Reset on every row, so neither a similar-match warning nor a default cleared
                // below is carried over from the previous row.
                similar = false;
                defaultEnum = givenDefault;
                // Cells already failed by an earlier check are left untouched and produce no
                // second result.
                if (IsFieldInError(columnName, i)) continue;

                // Without a default the column is optional: empty cells are skipped, while
                // non-empty ones must still match.
                if (defaultEnum == null)
                    if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty)
                        continue;

                // For Exemption Status = 'Full' -- allow empty Transaction Type and Withholding Calc fields... don't do validation at all.
                if (taxYear >= 2020 && _AdaptedDataTable.Columns.Count == MAX_ADAPTED_SWIFT593COM_COLUMNS && 
                   (_AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "FULL" && _AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty && (columnName == COL_1023R_TRANSACTION_TYPE || columnName == COL_1023R_WITHHOLDING_CALCULATION)))
                {
                    // The skip applies only when the year is 2020 or later and the table has
                    // exactly MAX_ADAPTED_SWIFT593COM_COLUMNS columns. With any other column
                    // count, an empty cell in these columns goes on through matching.
                    continue;
                }

                ANameableEnum matchedEnum;
                // A similarity of 1 or more means exact lookup only. There is no approximate
                // fallback and no SOSL exclusion on this path.
                if (similarity >= 1)
                {
                    matchedEnum = ANameableEnum.ToObject(enumType, _AdaptedDataTable.Rows[i][columnName].ToString());
                }
                else
                {
                    matchedEnum = ANameableEnum.ToObject(enumType, _AdaptedDataTable.Rows[i][columnName].ToString());
                    // For a pre-2020 year, or a table whose column count is not
                    // MAX_ADAPTED_SWIFT593COM_COLUMNS, the member named SOSL is treated as no
                    // match even when it matches exactly.
                    if (taxYear < 2020 || (taxYear >= 2020 && _AdaptedDataTable.Columns.Count != MAX_ADAPTED_SWIFT593COM_COLUMNS))
                    {
                        if (matchedEnum != null && matchedEnum.ToString().ToUpper() == "SOSL") matchedEnum = null;
                    }

                    if (matchedEnum == null)
                    {
                        // Approximate match, tried only after the exact lookup gives null. The
                        // same SOSL exclusion is applied to its result.
                        ANameableEnum approxEnum = ANameableEnum.Match(enumType, _AdaptedDataTable.Rows[i][columnName].ToString(), similarity, maxOffset);
                        if (taxYear < 2020 || (taxYear >= 2020 && _AdaptedDataTable.Columns.Count != MAX_ADAPTED_SWIFT593COM_COLUMNS))
                        {
                            if (approxEnum != null && approxEnum.ToString().ToUpper() == "SOSL") approxEnum = null;
                        }

                        if (approxEnum != null)
                        {
                            // The approximate hit is resolved again through ToObject by its string
                            // form, so matchedEnum comes from the same lookup as an exact match.
                            matchedEnum = ANameableEnum.ToObject(enumType, approxEnum.ToString());
                        }
                            
                        // Marks the row so that the later branch emits a warning. The enum value
                        // is then written in place of the text the user typed.
                        if (matchedEnum != null) similar = true;
                    }
                }

                // Only for tax years 2020 and 2021 in the transaction type column, a CASHPOOR
                // match is rejected and the default is cleared, which forces the unaccepted-value
                // error below.
                if ((taxYear == 2020 || taxYear == 2021) && columnName == COL_1023R_TRANSACTION_TYPE)
                {
                    if (matchedEnum != null)
                    {
                        if (matchedEnum.ToString().ToUpper() == "CASHPOOR")
                        {
                            matchedEnum = null;
                            // Cleared for this row only; the next row starts with the given
                            // default again.
                            defaultEnum = null;
                        }
                    }
                }

                if (matchedEnum == null)
                {
                    // With no default, the row gets an error at offset 4 and the cell is set to an
                    // empty string, not wrapped in brackets.
                    if (defaultEnum == null)
                    {
                        validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 4;
                        _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName] + "] is an unaccepted value.  Check the list of accepted values."));
                        _AdaptedDataTable.Rows[i][columnName] = "";
                    }
                    else
                    {
                        // A default exists, so the cell is always replaced, but the severity
                        // depends on the column. The withholding calculation column gets a
                        // warning, while any other column gets an error even though the default is
                        // written.
                        matchedEnum = ANameableEnum.ToObject(enumType, defaultEnum.ToString());
                        if (columnName == COL_1023R_WITHHOLDING_CALCULATION)
                        {
                            validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 5;
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName] + "] is not in the list of accepted values, so the default value of [" + matchedEnum.Name + "] will be used instead.  Please check the list of accepted values."));
                            _AdaptedDataTable.Rows[i][columnName] = matchedEnum.Name.ToString();
                        }
                        else
                        {
                            validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 5;
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName] + "] is an unaccepted value.  Check the list of accepted values."));
                            // Unlike the other branches, this assigns the enum object itself
                            // rather than its Name or Value string.
                            _AdaptedDataTable.Rows[i][columnName] = matchedEnum;
                        }
                    }
                }
                else
                {
                    // Exact matches produce no result. Only approximate matches warn, at offset 6.
                    if (similar)
                    {
                        validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 6;
                        _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName] + "] is not in the list of accepted values, but the value [" + matchedEnum.Name + "] appears similar and will be used instead.  Please check the list of accepted values."));
                    }

                    // The withholding calculation column stores the member's Name, while all other
                    // coded columns store its Value.
                    if (columnName == COL_1023R_WITHHOLDING_CALCULATION)
                        AdaptedDataTable.Rows[i][columnName] = matchedEnum.Name.ToString();
                    else
                        AdaptedDataTable.Rows[i][columnName] = matchedEnum.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Reduces phone cells to their digits, truncated to length, and warns at offset 36
        /// whenever this changes the cell. Nothing happens at all when length is null, and only the
        /// two phone columns handled in the switch are touched. The regex is applied only to row 0
        /// of the main phone column.
        /// </summary>
        private void CheckPhoneFieldSpecification(Int32 startingIndex, String columnName, Int32? length, Regex regex)
        {
            Int32 validationRuleID;

            validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100;
            for (Int32 i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                String decimalFormatted = String.Empty;
                // The trimmed original is kept only for comparing lengths. numbersOnly is built
                // from the untrimmed cell, but spaces are removed anyway because every non-digit
                // is stripped.
                String originalValue = _AdaptedDataTable.Rows[i][columnName].ToString().Trim();
                String numbersOnly = Regex.Replace(_AdaptedDataTable.Rows[i][columnName].ToString(), @"[^\d]", "");
                if (length != null)
                {
                    Int32 charCount = length.Value;
                    switch (columnName)
                    {
                        case COL_1023R_PHONE_NUMBER:
                            // Row 0 must pass the regex after all whitespace is removed. If regex
                            // is null, row 0 is left completely unchanged.
                            if (i == 0)
                            {
                                if(regex != null)
                                {
                                    if (!regex.IsMatch(Regex.Replace(_AdaptedDataTable.Rows[i][columnName].ToString(), @"\s", "")))
                                    {
                                        validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 5;
                                        _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] is an unaccepted value.  Check the list of accepted values."));
                                        // A failed row 0 is reported at offset 5, wrapped in angle
                                        // brackets and skipped, so it is never reduced to digits.
                                        _AdaptedDataTable.Rows[i][columnName] = "<" + _AdaptedDataTable.Rows[i][columnName] + ">";
                                        continue;
                                    }

                                    // Example: with length 10, "(916) 555-1234" (14 characters)
                                    // becomes "9165551234" (10 characters). The lengths differ, so
                                    // a warning is recorded and the cell is replaced.
                                    if (numbersOnly.Length > charCount) decimalFormatted = numbersOnly.Substring(0, charCount); else decimalFormatted = numbersOnly;
                                    // Only the lengths are compared. A cell already made of at
                                    // most length digits, with no spaces around it, is left alone.
                                    if (originalValue.Length != decimalFormatted.Length)
                                    {
                                        validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 36;
                                        _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] does not meet numeric format specification and has changed to [" + decimalFormatted + "]."));
                                        _AdaptedDataTable.Rows[i][columnName] = decimalFormatted;
                                    }
                                }
                            }
                            else
                            {
                                // Rows after the first get the same digit reduction without any
                                // regex check.
                                if (numbersOnly.Length > charCount) decimalFormatted = numbersOnly.Substring(0, charCount); else decimalFormatted = numbersOnly;
                                if (originalValue.Length != decimalFormatted.Length)
                                {
                                    validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 36;
                                    _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] does not meet numeric format specification and has changed to [" + decimalFormatted + "]."));
                                    _AdaptedDataTable.Rows[i][columnName] = decimalFormatted;
                                }
                            }

                            break;
                        case COL_1023R_BUYER_PHONE:
                            // The buyer phone column gets the digit reduction on every row from
                            // startingIndex, including row 0, with no regex check.
                            if (numbersOnly.Length > charCount) decimalFormatted = numbersOnly.Substring(0, charCount); else decimalFormatted = numbersOnly;
                            if (originalValue.Length != decimalFormatted.Length)
                            {
                                validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 36;
                                _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] does not meet numeric format specification and has changed to [" + decimalFormatted + "]."));
                                _AdaptedDataTable.Rows[i][columnName] = decimalFormatted;
                            }

                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks amount cells against regex, or failing that alternateRegex, then turns negative
        /// values into positive ones. Percentage columns are also capped at 100. alternateRegex is
        /// used only when regex fails, but it must then be non-null. When regex is null, no pattern
        /// check takes place.
        /// </summary>
        private void CheckAmountFieldSpecification(Int32 startingIndex, String columnName, Int32? length, Regex regex, Regex alternateRegex)
        {
            Int32 validationRuleID;

            validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100;
            for (Int32 i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                if (regex != null)
                {
                    if (!regex.IsMatch(_AdaptedDataTable.Rows[i][columnName].ToString()))
                    {
                        if (!alternateRegex.IsMatch(_AdaptedDataTable.Rows[i][columnName].ToString()))
                        {
                            validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 3;
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName] + "] does not meet the field specification.  Please check the field length and format."));
                            // A cell matching neither pattern gets an error at offset 3 and is
                            // wrapped in angle brackets, which is why the field-in-error test runs
                            // again below.
                            _AdaptedDataTable.Rows[i][columnName] = "<" + _AdaptedDataTable.Rows[i][columnName] + ">";
                        }
                    }
                }

                // Empty cells pass with no further work. Only non-empty values are parsed and
                // normalised.
                if (_AdaptedDataTable.Rows[i][columnName].ToString() != String.Empty)
                {
                    // Checked again because the pattern test above may have just changed this
                    // cell.
                    if (IsFieldInError(columnName, i)) continue;

                    Boolean isNegative = false;
                    // The absolute value is always formatted with two decimals, so "-1500" gives
                    // "1500.00". It is written back only in the branches below that find a
                    // problem.
                    String decimalFormatted = String.Format("{0:0.00}", Math.Abs(Convert.ToDecimal(String.IsNullOrEmpty(_AdaptedDataTable.Rows[i][columnName].ToString().Trim()) ? "0" : _AdaptedDataTable.Rows[i][columnName].ToString().Trim())));
                    String origValue = _AdaptedDataTable.Rows[i][columnName].ToString().Trim();
                    switch (columnName)
                    {
                        case COL_1023R_TOTAL_SALES_PRICE:
                        case COL_1023R_PURCHASE_PRICE:
                        case COL_1023R_PROMISSORY_NOTE_AMT:
                        case COL_1023R_INSTALLMENT_AMT:
                            // Only a leading minus sign counts as negative. Positive values keep
                            // their original text with no decimal reformatting.
                            if (origValue.Substring(0, 1) == "-") isNegative = true;
                            if (isNegative)
                            {
                                validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 36;
                                _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] does not meet numeric format specification and has changed to [" + decimalFormatted + "]."));
                                _AdaptedDataTable.Rows[i][columnName] = decimalFormatted;
                            }
                            break;
                        // The repayment period is treated as a whole number. "-12" becomes "12",
                        // and a value with decimals would fail Convert.ToInt32.
                        case COL_1023R_REPAYMENT_PERIOD:
                            if (origValue.Substring(0, 1) == "-")
                            {
                                decimalFormatted = String.Format("{0:0}", Math.Abs(Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[i][columnName].ToString().Trim()) ? "0" : _AdaptedDataTable.Rows[i][columnName].ToString().Trim())));
                                isNegative = true;
                            }
                            if (isNegative)
                            {
                                validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 36;
                                _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] does not meet numeric format specification and has changed to [" + decimalFormatted + "]."));
                                _AdaptedDataTable.Rows[i][columnName] = decimalFormatted;
                            }
                            break;
                        // The cap at 100 is tested against the absolute value, so "-150" is
                        // rejected as out of range rather than turned into a positive value.
                        case COL_1023R_OWNERSHIP_PERCENTAGE:
                        case COL_1023R_INTEREST_RATE:
                            if (Convert.ToDecimal(decimalFormatted) > Convert.ToDecimal("100.00"))
                            {
                                validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 3;
                                _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName] + "] does not meet the field specification.  Please check the field length and format."));
                                _AdaptedDataTable.Rows[i][columnName] = "<" + _AdaptedDataTable.Rows[i][columnName] + ">";
                            }
                            else
                            {
                                // Values up to 100 that carry a leading minus are made positive,
                                // so "-5.5" becomes "5.50" with a warning at offset 36.
                                if (origValue.Substring(0, 1) == "-") isNegative = true;
                                if (isNegative)
                                {
                                    validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 36;
                                    _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field value [" + _AdaptedDataTable.Rows[i][columnName].ToString() + "] does not meet numeric format specification and has changed to [" + decimalFormatted + "]."));
                                    _AdaptedDataTable.Rows[i][columnName] = decimalFormatted;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Fills empty cells with defaultValue and warns about each one. The base ID uses offset
        /// 10, but results are reported at offset 11, so a column at ordinal 2 reports 311.
        /// </summary>
        private void SetDefault(Int32 startingIndex, String columnName, String defaultValue)
        {
            var validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 10;
            for (Int32 i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty)
                {
                    _Results.Add(new ValidationResult(validationRuleID + 1, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field is empty.  Applying the default value [" + defaultValue + "]."));
                    _AdaptedDataTable.Rows[i][columnName] = defaultValue;
                }
            }
        }

        /// <summary>
        /// Same as SetDefault, except rows whose exemption status is FULL (in any case) are left
        /// empty. The base offset is 11 and is reported unchanged, so it gives the same ID as
        /// SetDefault.
        /// </summary>
        private void SetDefaultNotExempt(Int32 startingIndex, String columnName, String defaultValue)
        {
            var validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 11;
            for (Int32 i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty)
                {
                    switch (_AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper())
                    {
                        case "FULL":
                            break;
                        default:
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field is empty.  Applying the default value [" + defaultValue + "]."));
                            _AdaptedDataTable.Rows[i][columnName] = defaultValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the default ID type only when both the ID type and the ID number are empty. A
        /// row with a number but no type is left for CheckRequiredIdType to judge.
        /// </summary>
        private void SetDefaultIdType(Int32 startingIndex, String columnName, String defaultValue)
        {
            var validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 10;
            for (Int32 i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty && _AdaptedDataTable.Rows[i][COL_1023R_ID_NUMBER].ToString() == String.Empty)
                {
                    _Results.Add(new ValidationResult(validationRuleID + 1, ValidationResultState.WARNING, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The field is empty.  Applying the default value [" + defaultValue + "]."));
                    _AdaptedDataTable.Rows[i][columnName] = defaultValue;
                }
            }
        }

        /// <summary>
        /// Checks only row 0: an empty ID type is an error unless the ID number has an accepted
        /// length. The error is at offset 12, reported as row 2, and the cell is set to "&lt;&gt;".
        /// Unlike the loops above, it never consults IsFieldInError.
        /// </summary>
        private void CheckRequiredIdType()
        {
            var validationRuleID = (_AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1) * 100 + 10;
            // Tax year is found exactly as in CheckFieldSpecification: row 1's tax year, or else
            // the third slash-separated part of its closing date.
            Int32 taxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString()) ? 0 : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);

            if (taxYear == 0)
            {
                taxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
            }

            String idType = _AdaptedDataTable.Rows[0][COL_1023R_ID_TYPE].ToString();
            String idNumber = _AdaptedDataTable.Rows[0][COL_1023R_ID_NUMBER].ToString();
            // Same older-form rule used for the SOSL exclusion: a year before 2020, or a column
            // count other than MAX_ADAPTED_SWIFT593COM_COLUMNS.
            Boolean isOlderForm = taxYear < 2020 || (taxYear >= 2020 && _AdaptedDataTable.Columns.Count != MAX_ADAPTED_SWIFT593COM_COLUMNS);

            // On older forms an ID number of length 9 or 7 lets the type stay empty. Any other
            // length, or no number, gives the error.
            if (idType == String.Empty && (idNumber == String.Empty || (idNumber != String.Empty && idNumber.Length != 9 && idNumber.Length != 7)) && isOlderForm)
            {
                _Results.Add(new ValidationResult(validationRuleID + 2, ValidationResultState.ERROR, COL_1023R_ID_TYPE, 2, _AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1, "The required field is empty."));
                _AdaptedDataTable.Rows[0][COL_1023R_ID_TYPE] = "<>";
            }
            else if (idType == String.Empty && (idNumber == String.Empty || (idNumber != String.Empty && idNumber.Length != 9 && idNumber.Length != 7 && idNumber.Length != 12)))
            {
                _Results.Add(new ValidationResult(validationRuleID + 2, ValidationResultState.ERROR, COL_1023R_ID_TYPE, 2, _AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1, "The required field is empty."));
                _AdaptedDataTable.Rows[0][COL_1023R_ID_TYPE] = "<>";
            }
        }

        /// <summary>
        /// With isWithholdAgent set, only row 0 is checked, without consulting IsFieldInError.
        /// Otherwise rows 1 onward are checked. Empty cells get an error at offset 12 and are set
        /// to "&lt;&gt;".
        /// </summary>
        private void CheckRequiredValue(String columnName, Boolean isWithholdAgent)
        {
            var validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 10;
            if (isWithholdAgent)
            {
                Int32 i = 0;

                if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty)
                {
                    _Results.Add(new ValidationResult(validationRuleID + 2, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The required field is empty."));
                    _AdaptedDataTable.Rows[i][columnName] = "<>";
                }
            }
            else
            {
                for (Int32 i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    if (IsFieldInError(columnName, i)) continue;

                    if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty)
                    {
                        _Results.Add(new ValidationResult(validationRuleID + 2, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The required field is empty."));
                        _AdaptedDataTable.Rows[i][columnName] = "<>";
                    }
                }
            }
        }

        /// <summary>
        /// Requires the column on rows 1 onward only when the exemption status is NONE or PARTIAL
        /// (in any case). Empty values under any other status, including an empty status, pass. The
        /// error is at offset 37.
        /// </summary>
        private void CheckRequiredValueNotExempt(String columnName)
        {
            var validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 37;
            for (Int32 i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty && (_AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "NONE" || _AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_STATUS].ToString().ToUpper() == "PARTIAL"))
                {
                    _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, "The [" + columnName + "] cannot be empty when the transfer is not exempt from withholding."));
                    _AdaptedDataTable.Rows[i][columnName] = "<>";
                }
            }
        }

        /// <summary>
        /// Requires the column on rows 1 onward whose exemption type is INSTALLMENT, with the error
        /// at offset 38. A value of "&lt;&gt;" counts as missing because earlier required-value
        /// checks write that marker, so this should run after them.
        /// </summary>
        private void CheckRequiredValueInstallment(String columnName)
        {
            var validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 38;
            for (Int32 i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(columnName, i)) continue;

                String errorMessage = "The [" + columnName + "] cannot be empty when the exemption type is installment.";
                switch (columnName)
                {
                    case COL_1023R_BUYER_BUSINESS_NAME:
                        // A missing business name is an error only when the first or last name is
                        // also missing, so a full personal name is enough on its own.
                        if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty && (_AdaptedDataTable.Rows[i][COL_1023R_BUYER_FIRST_NAME].ToString() == String.Empty || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_FIRST_NAME].ToString() == "<>" || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_LAST_NAME].ToString() == String.Empty || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_LAST_NAME].ToString() == "<>") && _AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_TYPE].ToString().ToUpper() == "INSTALLMENT")
                        {
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, errorMessage));
                            _AdaptedDataTable.Rows[i][columnName] = "<>";
                        }
                        break;
                    case COL_1023R_BUYER_FIRST_NAME:
                        // Flags a missing first name when the last name is given and there is no
                        // business name on an installment row.
                        if ((_AdaptedDataTable.Rows[i][COL_1023R_BUYER_FIRST_NAME].ToString() == String.Empty || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_FIRST_NAME].ToString() == "<>") && (_AdaptedDataTable.Rows[i][COL_1023R_BUYER_LAST_NAME].ToString() != String.Empty && _AdaptedDataTable.Rows[i][COL_1023R_BUYER_LAST_NAME].ToString() != "<>") && (_AdaptedDataTable.Rows[i][COL_1023R_BUYER_BUSINESS_NAME].ToString() == String.Empty || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_BUSINESS_NAME].ToString() == "<>") && _AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_TYPE].ToString().ToUpper() == "INSTALLMENT")
                        {
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, errorMessage));
                            _AdaptedDataTable.Rows[i][columnName] = "<>";
                        }
                        break;
                    case COL_1023R_BUYER_LAST_NAME:
                        // Flags a missing last name when the first name is given and there is no
                        // business name on an installment row, which mirrors the first-name case.
                        if ((_AdaptedDataTable.Rows[i][COL_1023R_BUYER_LAST_NAME].ToString() == String.Empty || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_LAST_NAME].ToString() == "<>") && (_AdaptedDataTable.Rows[i][COL_1023R_BUYER_FIRST_NAME].ToString() != String.Empty && _AdaptedDataTable.Rows[i][COL_1023R_BUYER_FIRST_NAME].ToString() != "<>") && (_AdaptedDataTable.Rows[i][COL_1023R_BUYER_BUSINESS_NAME].ToString() == String.Empty || _AdaptedDataTable.Rows[i][COL_1023R_BUYER_BUSINESS_NAME].ToString() == "<>") && _AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_TYPE].ToString().ToUpper() == "INSTALLMENT")
                        {
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, errorMessage));
                            _AdaptedDataTable.Rows[i][columnName] = "<>";
                        }
                        break;
                    default:
                        // Any other column only needs to be non-empty on installment rows. A "<>"
                        // marker is not treated as empty here.
                        if (_AdaptedDataTable.Rows[i][columnName].ToString() == String.Empty && _AdaptedDataTable.Rows[i][COL_1023R_EXEMPTION_TYPE].ToString().ToUpper() == "INSTALLMENT")
                        {
                            validationRuleID = (_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100 + 38;
                            _Results.Add(new ValidationResult(validationRuleID, ValidationResultState.ERROR, columnName, i + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1, errorMessage));
                            _AdaptedDataTable.Rows[i][columnName] = "<>";
                        }
                        break;
                }
            }
        }
    }
}
