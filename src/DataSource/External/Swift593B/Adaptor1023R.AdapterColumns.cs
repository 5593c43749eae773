/*
 * Adds one of two adapted column layouts to the shared _AdaptedDataTable, prunes and renames
 * columns, and fills the adapter columns row by row from the source columns while checking ID
 * Number and spouse/RDP fields. The table's total column count, compared with
 * MAX_ADAPTED_SWIFT593COM_COLUMNS, decides which ID-length rules apply. Remove1023RColumns must
 * run before RenameAdapterColumns, because renaming strips a leading character that removal relies
 * on. The Adapt methods report each problem into _Results with a code of (1-based column) * 100 +
 * offset and a row number of j + 2. They rewrite a rejected ID Type to Unknown or None before
 * copying it to its adapter column.
 */
using System.Collections.Generic;
using Prinotra.Ixmedor.Utilities.Enumeration;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public partial class Adaptor1023R : IAdaptor
    {
        /// <summary>
        /// Appends 28 string columns after the columns already present, so source columns keep the
        /// ordinals that the validation methods turn into error codes and reported column numbers.
        /// This method and AddAdapterColumns593COM both add COL_ADPTR_TAX_YEAR and other shared
        /// names, so calling both on one table would throw DuplicateNameException.
        /// </summary>
        private void AddAdapterColumns()
        {
            _AdaptedDataTable.Columns.Add(COL_ADPTR_TAX_YEAR, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_INDIVIDUAL_OTHER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_LINE1_LAST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_LINE2_FIRST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_MIDDLE_INITIAL, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_FIRST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_MIDDLE_INITIAL, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_LAST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ADDRESS_LINE1, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ADDRESS_LINE2, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_CITY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_STATE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ZIP5, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ZIP4, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_COUNTRY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PARCEL_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PARCEL_COUNTY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PROPERTY_ADDRESS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PROPERTY_CITY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ESCROW_EXCHANGE_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_CLOSING_DATE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_TRANSACTION_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_WITHHOLDING_CALCULATION, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_AMOUNT_WITHHELD, typeof(string));
        }

        /// <summary>
        /// Longer layout of 65 string columns, adding exemption, remitter, buyer, buyer-spouse,
        /// note and basis fields to the shared ones; it is also appended, leaving earlier ordinals
        /// unchanged.
        /// </summary>
        private void AddAdapterColumns593COM()
        {
            _AdaptedDataTable.Columns.Add(COL_ADPTR_TAX_YEAR, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_EXEMPTION_STATUS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_EXEMPTION_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_REMITTER_ENTITY_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SELLER_TRUST_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_INDIVIDUAL_OTHER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_LINE1_LAST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_LINE2_FIRST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_MIDDLE_INITIAL, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_FIRST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_MIDDLE_INITIAL, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SPOUSE_RDP_LAST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ADDRESS_LINE1, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ADDRESS_LINE2, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_CITY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_STATE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ZIP5, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ZIP4, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_COUNTRY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PHONE_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PROPERTY_ADDRESS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_ESCROW_EXCHANGE_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_CLOSING_DATE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_AMT_SHLDVE_BEEN_WITHHELD, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_TRANSACTION_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_WITHHOLDING_CALCULATION, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_TOTAL_SALES_PRICE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_OWNERSHIP_PERCENTAGE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_AMOUNT_WITHHELD, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_BUSINESS_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_FIRST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_MI, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_LAST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_BUS_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_BUS_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_ADDRESS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_ADDRESS2, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_CITY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_STATE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_ZIP, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_COUNTRY, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_PHONE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_SPOUSE_FIRST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_SPOUSE_MI, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_SPOUSE_LAST_NAME, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_SPOUSE_ID_TYPE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_BUYER_SPOUSE_ID_NUMBER, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PROMISSORY_NOTE_AMT, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_INSTALLMENT_AMT, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_INTEREST_RATE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_REPAYMENT_PERIOD, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_SELLING_EXPENSES, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PURCHASE_PRICE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PAID_POINTS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_DEPRECIATION, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_DECREASE_TO_BASIS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_COST_ADDITIONS_IMPROVE, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_OTHER_INCREASES_TO_BASIS, typeof(string));

            _AdaptedDataTable.Columns.Add(COL_ADPTR_PASSIVE_ACTIVITY_LOSSES, typeof(string));
        }

        /// <summary>
        /// Keeps only columns whose name starts with an underscore. The columns are collected first
        /// and removed in a second loop because removing from Columns inside the foreach would
        /// change the collection being enumerated.
        /// </summary>
        private void Remove1023RColumns()
        {
            var columnsToRemove = new List<DataColumn>();
            foreach (DataColumn column in this._AdaptedDataTable.Columns)
            {
                if (!column.ColumnName.StartsWith(TEMP_COL_PREFIX))
                    columnsToRemove.Add(column);
            }

            foreach (DataColumn column in columnsToRemove)
            {
                this._AdaptedDataTable.Columns.Remove(column);
            }
        }

        /// <summary>
        /// Drops the first character of every column name, so '_X' becomes 'X'. It must follow
        /// Remove1023RColumns; a second call would strip another character, a zero-length name
        /// makes Substring(1) throw, and a result equal to an existing name throws
        /// DuplicateNameException.
        /// </summary>
        private void RenameAdapterColumns()
        {
            foreach (DataColumn column in this._AdaptedDataTable.Columns)
            {
                column.ColumnName = column.ColumnName.Substring(1);
            }
        }

        /// <summary>
        /// Copies each row's ID Number to its adapter column, checks its length against the ID Type
        /// under year-dependent rules, replaces a rejected ID Type, then copies the ID Type. Unlike
        /// the spouse methods it starts at row index 0.
        /// </summary>
        private void AdaptIdColumns()
        {
            // For example, ID Number at ordinal 4 gives (4 + 1) * 100 + 20 = 520; each branch
            // below sets code again, with offset 21, 40, 39 or 22, before using it.
            var code = (this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1) * 100 + 20;

            for (var j = 0; j < this._AdaptedDataTable.Rows.Count; j++)
            {
                // Copied before any check, so the adapter ID Number is filled even for rows
                // skipped by the continue statements below.
                this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_ADPTR_ID_NUMBER] = this._AdaptedDataTable.Rows[j][COL_1023R_ID_NUMBER];

                // Results are addressed by row j + 2, so row index 0 is reported as 2, and by a
                // 1-based column; the third argument is the ID Type column's code with offset 11.
                this.ClearResults(j + 2, this._AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1,
                  (this._AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1) * 100 + 11);

                // A DBNull cell gives length 0 here, the same as an empty string, because
                // DBNull.ToString() returns an empty string.
                var lengthIdNumber = this._AdaptedDataTable.Rows[j][COL_1023R_ID_NUMBER].ToString().Length;

                // The year always comes from row index 1, not row j, so one year governs every row
                // and the table needs at least two rows or the indexer throws. A non-numeric tax
                // year makes Convert.ToInt32 throw FormatException.
                var taxYear =
                    System.Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString())
                        ? 0
                        : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);

                if (taxYear == 0)
                {
                    // Falls back to the third '/'-separated part of the closing date, so
                    // '03/15/2021' yields 2021. A blank date leaves 0, and a date with fewer than
                    // three parts makes the index throw.
                    taxYear = System.Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : System.Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
                }

                // A row whose ID Type already has an error is skipped entirely, including the ID
                // Type copy at the end of the loop.
                if (this.IsFieldInError(COL_1023R_ID_TYPE, j))
                    continue;

                // Applies to years before 2020, and from 2020 on whenever the column count differs
                // from MAX_ADAPTED_SWIFT593COM_COLUMNS. Three cases are errors: 1–6 or 8 digits
                // with any type but UNKNOWN, 7 digits with a type other than CACORP or UNKNOWN,
                // and 9 digits with CACORP. Types are upper-cased first, so 'cacorp' matches.
                // Example: in 2019, '1234567' with FEIN fails and 9 digits with SSN passes.
                if ((lengthIdNumber != 0 && ((lengthIdNumber <= 6 || lengthIdNumber == 8) && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN")
                    || (lengthIdNumber == 7 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "CACORP" &&
                        this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN"
                        || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "CACORP")
                    )) && (
                        taxYear < 2020 ||
                        taxYear >= 2020 && !(this._AdaptedDataTable.Columns.Count == MAX_ADAPTED_SWIFT593COM_COLUMNS)
                    )
                   )
                {
                    // An earlier ID Number error takes precedence. No second result is added,
                    // ClearResults is called for the ID Type cell, and the row skips the ID Type
                    // copy.
                    if (this.IsFieldInError(COL_ADPTR_ID_NUMBER, j))
                    {
                        this.ClearResults(j + 2, this._AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1);
                        continue;
                    }
                    
                    // The rejected type is overwritten with Unknown, and the last step of the loop
                    // copies that replacement into the adapter ID Type column.
                    var idType = ANameableEnum.ToObject(typeof(IdType), IdType.Values.Unknown.ToString());
                    code = (this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1) * 100 + 21;

                    this._Results.Add(new ValidationResult(
                      code, ValidationResultState.ERROR,
                      COL_1023R_ID_NUMBER,
                      j + 2,
                      this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1,
                      "The field 'ID Number' must be 9 digits when the 'ID Type' is SSN/ITIN, TPID, or FEIN and 7 digits when CACORP."));

                    this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE] = idType.Value.ToString();
                }
                else if (taxYear >= 2022)
                {
                    // Reached for 2022 and later when the rule above did not fire, which includes
                    // every row of a table whose column count equals
                    // MAX_ADAPTED_SWIFT593COM_COLUMNS. The accepted pairs are: 9 digits with FEIN,
                    // SSN, ITIN or NONE; 7 or 12 digits with CACORP, SOSL or NONE; 1–6, 8, 10 or
                    // 11 digits only with UNKNOWN; and an empty number with any type. Example:
                    // '123456789' with TPID fails here, though it passes the pre-2020 rule.
                    if ((lengthIdNumber != 0 && (lengthIdNumber <= 6 || lengthIdNumber == 8 || lengthIdNumber == 10 || lengthIdNumber == 11) && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN")
                          || (lengthIdNumber == 7 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "CACORP" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "SOSL" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "NONE")
                          || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "CACORP")
                          || (lengthIdNumber == 12 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "SOSL" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "CACORP" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "NONE")
                          || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "SOSL")
                          || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "FEIN" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "NONE" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "ITIN" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "SSN")
                          || (lengthIdNumber == 7 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "FEIN")
                          || (lengthIdNumber == 12 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "FEIN")
                        )
                    {
                        if (this.IsFieldInError(COL_ADPTR_ID_NUMBER, j))
                        {
                            this.ClearResults(j + 2, this._AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1);
                            continue;
                        }

                        var idType = ANameableEnum.ToObject(typeof(IdType), IdType.Values.Unknown.ToString());
                        // Offset 40 separates this rule's results from offset 21 of the older rule
                        // and offset 39 of the 2020–2021 rule.
                        code = (this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1) * 100 + 40;

                        this._Results.Add(new ValidationResult(
                          code, ValidationResultState.ERROR,
                          COL_1023R_ID_NUMBER,
                          j + 2,
                          this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1,
                          "The field 'ID Number' must be 9 digits when the 'ID Type' is SSN/ITIN, TPID, or FEIN, and 7 or 12 digits when CACORP or SOSL."));

                        this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE] = idType.Value.ToString();
                    }
                }
                else if (taxYear == 2020 || taxYear == 2021)
                {
                    // Rules for 2020 and 2021, again only when the first rule did not fire. With
                    // any type but UNKNOWN, lengths 1–6, 8, 10 and 11 fail. Otherwise 7 digits
                    // pass only with CACORP, 12 only with SOSL, and 9 with any type except CACORP,
                    // TPID or SOSL. Example: '123456789012' with SOSL passes but fails with
                    // CACORP.
                    if ((lengthIdNumber != 0 && (lengthIdNumber <= 6 || lengthIdNumber == 8 || lengthIdNumber == 10 || lengthIdNumber == 11) && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN")
                    || (lengthIdNumber == 7 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "CACORP" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN")
                    || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "CACORP")
                    || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "TPID")
                    || (lengthIdNumber == 12 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "CACORP")
                    || (lengthIdNumber == 12 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "SOSL" && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN")
                    || (lengthIdNumber == 7 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "SOSL")
                    || (lengthIdNumber == 9 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString().ToUpper() == "SOSL")
                    )
                    {
                        if (this.IsFieldInError(COL_ADPTR_ID_NUMBER, j))
                        {
                            this.ClearResults(j + 2, this._AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1);
                            continue;
                        }

                        var idType = ANameableEnum.ToObject(typeof(IdType), IdType.Values.Unknown.ToString());
                        code = (this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1) * 100 + 39;

                        this._Results.Add(new ValidationResult(
                          code, ValidationResultState.ERROR,
                          COL_1023R_ID_NUMBER,
                          j + 2,
                          this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1,
                          "The field 'ID Number' must be 9 digits when the 'ID Type' is SSN/ITIN, TPID, or FEIN, 7 digits when CACORP, and 12 digits when SOSL."));

                        this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE] = idType.Value.ToString();
                    }
                }
                else if (lengthIdNumber == 0 && this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE].ToString() != "None")
                {
                    // Reached only for years below 2020, including 0 when neither tax year nor
                    // closing date is set, because every later year takes one of the two branches
                    // above. An empty number must have type 'None', compared case-sensitively. Any
                    // other type is reported with offset 22 and replaced by None.
                    var idType = ANameableEnum.ToObject(typeof(IdType), IdType.Values.None.ToString());
                    code = (this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1) * 100 + 22;

                    this._Results.Add(new ValidationResult(
                      code, ValidationResultState.ERROR,
                      COL_1023R_ID_NUMBER,
                      j + 2,
                      this._AdaptedDataTable.Columns[COL_1023R_ID_NUMBER].Ordinal + 1, "The field 'ID Number' is empty, so the value of the 'ID Type' field [" +
                        this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE] + "] must also be blank."));

                    this._AdaptedDataTable.Rows[j][COL_1023R_ID_TYPE] = idType.Value.ToString();
                }

                // Copies the ID Type, as possibly replaced above, for every row not skipped by
                // continue.
                this._AdaptedDataTable.Rows[j][COL_ADPTR_ID_TYPE] = this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_1023R_ID_TYPE];
            }
        }

        /// <summary>
        /// Checks and copies the spouse/RDP ID Number and ID Type from row index 1 on, so row 0 is
        /// never checked or copied. Only the length is checked: any non-empty number must have 9
        /// characters, whatever its type.
        /// </summary>
        private void AdaptSpouseRdpIdColumns()
        {
            // Base code; for example, ordinal 9 gives 1020. The checks below add +2 for a type
            // without a number and +1 for a wrong length.
            var code = (this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_NUMBER].Ordinal + 1) * 100 + 20;

            for (var j = 1; j < this._AdaptedDataTable.Rows.Count; j++)
            {
                // For an empty number, ClearResults is called for the spouse ID Type cell with
                // offset 11, as in AdaptIdColumns. The number is not copied, so the adapter spouse
                // ID Number stays unset for such rows.
                if (this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_NUMBER].ToString() == string.Empty)
                {
                    this.ClearResults(j + 2, this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_TYPE].Ordinal + 1,
                      (this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_TYPE].Ordinal + 1) * 100 + 11);

                    // The type must be blank or 'None', compared case-sensitively. For example, an
                    // empty number with 'SSN' records base + 2 and the type becomes None.
                    if (this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString() != string.Empty &&
                        this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString() != "None")
                    {
                        var idType = ANameableEnum.ToObject(typeof(IdType), IdType.Values.None.ToString());
                        this._Results.Add(new ValidationResult(
                          code + 2,
                          ValidationResultState.ERROR,
                          COL_1023R_SPOUSE_RDP_ID_NUMBER,
                          j + 2,
                          this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_NUMBER].Ordinal + 1,
                          "When the field 'Spouse/RDP ID Number' is left blank the 'Spouse/RDP ID Type' field must also be blank."));

                        this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE] = idType;
                    }
                }
                else
                {
                    this._AdaptedDataTable.Rows[j][COL_ADPTR_SPOUSE_RDP_ID_NUMBER] = this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_1023R_SPOUSE_RDP_ID_NUMBER];

                    var lengthIdNumber = this._AdaptedDataTable.Rows[j][COL_ADPTR_SPOUSE_RDP_ID_NUMBER].ToString().Length;

                    // Any length other than 9, such as 8, records base + 1 and sets the type to
                    // Unknown.
                    if (lengthIdNumber != 9)
                    {
                        var idType = ANameableEnum.ToObject(typeof(IdType), IdType.Values.Unknown.ToString());
                        this._Results.Add(new ValidationResult(
                          code + 1,
                          ValidationResultState.ERROR,
                          COL_1023R_SPOUSE_RDP_ID_NUMBER,
                          j + 2,
                          this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_NUMBER].Ordinal + 1,
                          "The field 'Spouse/RDP ID Number' must be 9 digits when the 'Spouse/RDP ID Type' is SSN/ITIN."));

                        this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE] = idType;
                    }
                }

                // Runs for every row from index 1 and copies either the original type or its
                // replacement.
                this._AdaptedDataTable.Rows[j][COL_ADPTR_SPOUSE_RDP_ID_TYPE] = this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_1023R_SPOUSE_RDP_ID_TYPE];
            }
        }

        /// <summary>
        /// Requires spouse first and last names to be both present or both empty, rejects CACORP,
        /// FEIN and SOSL as spouse ID Types, then copies the three name fields. The year is read
        /// once from row index 1 with the same closing-date fallback as AdaptIdColumns, so the same
        /// two-row minimum and parse errors apply.
        /// </summary>
        private void AdaptSpouseRdpNameColumns()
        {
            // For example, a first name at ordinal 11 gives 1220. Offset +4 reports a missing last
            // name and +3 a missing first name, both against the first-name column.
            var code = (this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_FIRST_NAME].Ordinal + 1)*100 + 20;
            var taxYear = System.Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString()) ? 0 : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);

            if (taxYear == 0)
            {
                taxYear = System.Convert.ToInt32(string.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : System.Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
            }

            // Starts at row index 1, like AdaptSpouseRdpIdColumns.
            for (var j = 1; j < this._AdaptedDataTable.Rows.Count; j++)
            {
                if (this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_FIRST_NAME].ToString() != string.Empty &&
                    this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_LAST_NAME].ToString() == string.Empty)
                {
                    this._Results.Add(new ValidationResult(
                      code + 4,
                      ValidationResultState.ERROR,
                      COL_1023R_SPOUSE_RDP_FIRST_NAME,
                      j + 2,
                      this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_FIRST_NAME].Ordinal + 1,
                      "The field 'Spouse/RDP Last Name' cannot be empty when the 'Spouse/RDP First Name' field has a value."));
                }
                else if (this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_FIRST_NAME].ToString() == string.Empty &&
                    this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_LAST_NAME].ToString() != string.Empty)
                {
                    this._Results.Add(new ValidationResult(
                      code + 3,
                      ValidationResultState.ERROR,
                      COL_1023R_SPOUSE_RDP_FIRST_NAME,
                      j + 2,
                      this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_FIRST_NAME].Ordinal + 1,
                      "The field 'Spouse/RDP First Name' cannot be empty when the 'Spouse/RDP Last Name' field has a value."));
                }
                else 
                {
                    // Reached when both names are present or both empty, so the type check also
                    // runs for rows with no spouse names. This branch and the next record the same
                    // message and the same code, (ID Type ordinal + 1) * 100 + 26, for example 926
                    // for ordinal 8. So CACORP and FEIN are reported in every year and layout, and
                    // SOSL through the second branch; the year test only picks which branch
                    // reports them.
                    if ((this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString().ToUpper() == "CACORP" ||
                        this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString().ToUpper() == "FEIN")
                        && (taxYear < 2020 ||
                        taxYear >= 2020 && !(this._AdaptedDataTable.Columns.Count == MAX_ADAPTED_SWIFT593COM_COLUMNS)))
                    {
                        var typeCode = (this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_TYPE].Ordinal + 1) * 100 + 20;
                        this._Results.Add(new ValidationResult(
                         typeCode + 6,
                         ValidationResultState.ERROR,
                         COL_1023R_SPOUSE_RDP_ID_TYPE,
                         j + 2,
                         this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_TYPE].Ordinal + 1, "The field 'Spouse/RDP ID Type' must be SSN, ITIN or left blank."));
                    }else if (this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString().ToUpper() == "CACORP" ||
                        this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString().ToUpper() == "FEIN" || this._AdaptedDataTable.Rows[j][COL_1023R_SPOUSE_RDP_ID_TYPE].ToString().ToUpper() == "SOSL")
                    {
                        var typeCode = (this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_TYPE].Ordinal + 1) * 100 + 26;
                        this._Results.Add(new ValidationResult(
                         typeCode,
                         ValidationResultState.ERROR,
                         COL_1023R_SPOUSE_RDP_ID_TYPE,
                         j + 2,
                         this._AdaptedDataTable.Columns[COL_1023R_SPOUSE_RDP_ID_TYPE].Ordinal + 1, "The field 'Spouse/RDP ID Type' must be SSN, ITIN or left blank."));
                    }

                    // Names reach the adapter columns only on this path. A row with just one of
                    // the two names keeps its adapter spouse name columns unset, while a rejected
                    // ID Type does not stop the copy.
                    this._AdaptedDataTable.Rows[j][COL_ADPTR_SPOUSE_RDP_FIRST_NAME] = this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_1023R_SPOUSE_RDP_FIRST_NAME];
                    this._AdaptedDataTable.Rows[j][COL_ADPTR_SPOUSE_RDP_MIDDLE_INITIAL] = this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL];
                    this._AdaptedDataTable.Rows[j][COL_ADPTR_SPOUSE_RDP_LAST_NAME] = this._AdaptedDataTable.Rows[j][Adaptor1023R.COL_1023R_SPOUSE_RDP_LAST_NAME];
                }
            }
        }
    }
}
