/*
 * Validates and reshapes an uploaded withholding table in which row 0 is the withholding agent and
 * every later row is a payee, recording each problem as a ValidationResult. Adapt runs a fixed
 * sequence: file-level checks, creation of underscore-prefixed adapter columns, required-value and
 * default passes, format and enum passes, copying into the adapter columns, form-wide totals and
 * consistency checks, then removal of the source columns and stripping of the prefix. A failing
 * field is rewritten as "<value>" or "<>", and later steps call IsFieldInError to skip such cells,
 * so the call order in Adapt matters. Row 0's adapter columns also carry form-wide values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Prinotra.Ixmedor.Utilities.Enumeration;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    public class Adaptor1023S : IAdaptor
    {

        /// <summary>
        /// Temporary column prefix used to differentiate the CSV column names from the temporary columns
        /// that are used by the adaptor to incrementally transform the data.  The adaptor
        /// removes the source columns when complete.
        /// </summary>
        private const string TEMP_COL_PREFIX = "_";

        /// <summary>
        /// Error processing category.
        /// </summary>
        private const string FILE_PROCESSING_ERROR = "File Processing";

        /// <summary>
        /// Adapter csv column name of [Payee Num].
        /// </summary>
        public const string COL_1023S_PAYEE_NUMBER = "Payee Num";

        /// <summary>
        /// Adapter csv column name of [Tax Year].
        /// </summary>
        public const string COL_1023S_TAX_YEAR = "Tax Year";

        /// <summary>
        /// Adapter csv column name of [ID Number].
        /// </summary>
        public const string COL_1023S_ID_NUMBER = "ID Number";

        /// <summary>
        /// Adapter csv column name of [ID Type].
        /// </summary>
        public const string COL_1023S_ID_TYPE = "ID Type";

        /// <summary>
        /// Adapter csv column name of [First Name].
        /// </summary>
        public const string COL_1023S_FIRST_NAME = "First Name";

        /// <summary>
        /// Adapter csv column name of [MI].
        /// </summary>
        public const string COL_1023S_MIDDLE_INITIAL = "MI";

        /// <summary>
        /// Adapter csv column name of [Last Name].
        /// </summary>
        public const string COL_1023S_LAST_NAME = "Last Name";

        /// <summary>
        /// Adapter csv column name of [Other Name Line 1].
        /// </summary>
        public const string COL_1023S_OTHER_NAME_LINE1 = "Other Name Line 1";

        /// <summary>
        /// Adapter csv column name of [Other Name Line 2].
        /// </summary>
        public const string COL_1023S_OTHER_NAME_LINE2 = "Other Name Line 2";

        /// <summary>
        /// Adapter csv column name of [Address Line 1].
        /// </summary>
        public const string COL_1023S_ADDRESS_LINE1 = "Address Line 1";

        /// <summary>
        /// Adapter csv column name of [Address Line 2].
        /// </summary>
        public const string COL_1023S_ADDRESS_LINE2 = "Address Line 2";

        /// <summary>
        /// Adapter csv column name of [City].
        /// </summary>
        public const string COL_1023S_CITY = "City";

        /// <summary>
        /// Adapter csv column name of [State].
        /// </summary>
        public const string COL_1023S_STATE = "State";

        /// <summary>
        /// Adapter csv column name of [Zip 5].
        /// </summary>
        public const string COL_1023S_ZIP5 = "Zip 5";

        /// <summary>
        /// Adapter csv column name of [Zip 4].
        /// </summary>
        public const string COL_1023S_ZIP4 = "Zip 4";

        /// <summary>
        /// Adapter csv column name of [Country].
        /// </summary>
        public const string COL_1023S_COUNTRY = "Country";

        /// <summary>
        /// Adapter csv column name of [Domestic Quarter].
        /// </summary>
        public const string COL_1023S_DOMESTIC_QUARTER = "Domestic Quarter";

        /// <summary>
        /// Adapter csv column name of [Income Type].
        /// </summary>
        public const string COL_1023S_INCOME_TYPE = "Income Type";

        /// <summary>
        /// Adapter csv column name of [Income Subject to Withholding].
        /// </summary>
        public const string COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING = "Income Subject to Withholding";

        /// <summary>
        /// Adapter csv column name of [Amount Withheld].
        /// </summary>
        public const string COL_1023S_AMOUNT_WITHHELD = "Amount Withheld";

        /// <summary>
        /// Adapter csv column name of [Amount Withheld by Another Entity].
        /// </summary>
        public const string COL_1023S_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY = "Amount Withheld by Another Entity";

        /// <summary>
        /// Adapter csv column name of [Prior Payments].
        /// </summary>
        public const string COL_1023S_PRIOR_PAYMENTS = "Prior Payments";

        /// <summary>
        /// Adapter csv column name of [Foreign Prior Year Credit].
        /// </summary>
        public const string COL_1023S_FOREIGN_PRIOR_YEAR_CREDIT = "Foreign Prior Year Credit";

        /// <summary>
        /// Adapter csv column name of [Foreign Balance Due].
        /// </summary>
        public const string COL_1023S_FOREIGN_BALANCE_DUE = "Foreign Balance Due";

        /// <summary>
        /// Adapter csv column name of [Foreign Overpayment].
        /// </summary>
        public const string COL_1023S_FOREIGN_OVERPAYMENT = "Foreign Overpayment";

        /// <summary>
        /// Adapter csv column name of [Foreign Credit to Next Year].
        /// </summary>
        public const string COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR = "Foreign Credit to Next Year";

        /// <summary>
        /// Adapter csv column name of [Foreign Refund].
        /// </summary>
        public const string COL_1023S_FOREIGN_REFUND = "Foreign Refund";

        /// <summary>
        /// Adapter csv column name of [Foreign Tax Year End].
        /// </summary>
        public const string COL_1023S_FOREIGN_TAX_YEAR_END = "Foreign Tax Year End";

        /// <summary>
        /// Column length of [_First Name].
        /// </summary>
        public const int COL_ADPTR_FIRST_NAME_MAX_LENGTH = 11;

        /// <summary>
        /// Column length of [_MI].
        /// </summary>
        public const int COL_ADPTR_MIDDLE_INITIAL_MAX_LENGTH = 1;

        /// <summary>
        /// Column length of [_Last Name].
        /// </summary>
        public const int COL_ADPTR_LAST_NAME_MAX_LENGTH = 17;

        /// <summary>
        /// Column length of [_Other Name Line1].
        /// </summary>
        public const int COL_ADPTR_OTHER_NAME_LINE1_MAX_LENGTH = 35;

        /// <summary>
        /// Column length of [_Other Name Line2].
        /// </summary>
        public const int COL_ADPTR_OTHER_NAME_LINE2_MAX_LENGTH = 35;

        /// <summary>
        /// Column length of [_Address Line1].
        /// </summary>
        public const int COL_ADPTR_ADDRESS_LINE1_MAX_LENGTH = 30;

        /// <summary>
        /// Column length of [_Address Line2].
        /// </summary>
        public const int COL_ADPTR_ADDRESS_LINE2_MAX_LENGTH = 30;

        /// <summary>
        /// Column length of [_City].
        /// </summary>
        public const int COL_ADPTR_CITY_MAX_LENGTH = 17;

        /// <summary>
        /// Column length of [_Country].
        /// </summary>
        public const int COL_ADPTR_COUNTRY_MAX_LENGTH = 22;

        /// <summary>
        /// Adapter temp column name of [_Tax Year].
        /// </summary>
        public const string COL_ADPTR_TAX_YEAR = TEMP_COL_PREFIX + "TaxYear";

        /// <summary>
        /// Adapter temp column name of [_ID Number].
        /// </summary>
        public const string COL_ADPTR_ID_NUMBER = TEMP_COL_PREFIX + "IdNumber";

        /// <summary>
        /// Adapter temp column name of [_ID Type].
        /// </summary>
        public const string COL_ADPTR_ID_TYPE = TEMP_COL_PREFIX + "IdType";

        /// <summary>
        /// Adapter temp column name of [_Individual or Other].
        /// </summary>
        public const string COL_ADPTR_INDIVIDUAL_OTHER = TEMP_COL_PREFIX + "IndividualOrOther";

        /// <summary>
        /// Adapter temp column name of [_Name2_First Name].
        /// </summary>
        public const string COL_ADPTR_LINE2_FIRST_NAME = TEMP_COL_PREFIX + "Name2First";

        /// <summary>
        /// Adapter temp column name of [_MI].
        /// </summary>
        public const string COL_ADPTR_MIDDLE_INITIAL = TEMP_COL_PREFIX + "MI";

        /// <summary>
        /// Adapter temp column name of [_Name1_Last Name].
        /// </summary>
        public const string COL_ADPTR_LINE1_LAST_NAME = TEMP_COL_PREFIX + "Name1Last";

        /// <summary>
        /// Adapter temp column name of [_Address1].
        /// </summary>
        public const string COL_ADPTR_ADDRESS_LINE1 = TEMP_COL_PREFIX + "Address1";

        /// <summary>
        /// Adapter temp column name of [_Address2].
        /// </summary>
        public const string COL_ADPTR_ADDRESS_LINE2 = TEMP_COL_PREFIX + "Address2";

        /// <summary>
        /// Adapter temp column name of [_City].
        /// </summary>
        public const string COL_ADPTR_CITY = TEMP_COL_PREFIX + "City";

        /// <summary>
        /// Adapter temp column name of [_State].
        /// </summary>
        public const string COL_ADPTR_STATE = TEMP_COL_PREFIX + "State";

        /// <summary>
        /// Adapter temp column name of [_Zip5].
        /// </summary>
        public const string COL_ADPTR_ZIP5 = TEMP_COL_PREFIX + "Zip5";

        /// <summary>
        /// Adapter temp column name of [_Zip4].
        /// </summary>
        public const string COL_ADPTR_ZIP4 = TEMP_COL_PREFIX + "Zip4";

        /// <summary>
        /// Adapter temp column name of [_Country].
        /// </summary>
        public const string COL_ADPTR_COUNTRY = TEMP_COL_PREFIX + "Country";

        /// <summary>
        /// Adapter temp column name of [_Domestic Quarter].
        /// </summary>
        public const string COL_ADPTR_DOMESTIC_QUARTER = TEMP_COL_PREFIX + "DomesticQuarter";

        /// <summary>
        /// Adapter temp column name of [_Income Type].
        /// </summary>
        public const string COL_ADPTR_INCOME_TYPE = TEMP_COL_PREFIX + "IncomeType";

        /// <summary>
        /// Adapter temp column name of [_Income].
        /// </summary>
        public const string COL_ADPTR_INCOME_SUBJECT_TO_WITHHOLDING = TEMP_COL_PREFIX + "Income";

        /// <summary>
        /// Adapter temp column name of [_Total Withholding].
        /// </summary>
        public const string COL_ADPTR_AMOUNT_WITHHELD = TEMP_COL_PREFIX + "TotalWithholding";

        /// <summary>
        /// Adapter temp column name of [_Allocated] Amount withheld, allocated to this EIN.
        /// </summary>
        public const string COL_ADPTR_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY = TEMP_COL_PREFIX + "Allocated";

        /// <summary>
        /// Adapter temp column name of [_Prior Payments].
        /// </summary>
        public const string COL_ADPTR_PRIOR_PAYMENTS = TEMP_COL_PREFIX + "PriorPayments";

        /// <summary>
        /// Adapter temp column name of [_Foreign Prior Year Credit].
        /// </summary>
        public const string COL_ADPTR_FOREIGN_PRIOR_YEAR_CREDIT = TEMP_COL_PREFIX + "ForeignPriorYearCredit";

        /// <summary>
        /// Adapter temp column name of [_Foreign Balance Due].
        /// </summary>
        public const string COL_ADPTR_FOREIGN_BALANCE_DUE = TEMP_COL_PREFIX + "ForeignBalanceDue";

        /// <summary>
        /// Adapter temp column name of [_Foreign Overpayment].
        /// </summary>
        public const string COL_ADPTR_FOREIGN_OVERPAYMENT = TEMP_COL_PREFIX + "ForeignOverPayment";

        /// <summary>
        /// Adapter temp column name of [_Foreign Credit to Next Year].
        /// </summary>
        public const string COL_ADPTR_FOREIGN_CREDIT_TO_NEXT_YEAR = TEMP_COL_PREFIX + "ForeignCreditToNextYear";

        /// <summary>
        /// Adapter temp column name of [_Foreign Refund].
        /// </summary>
        public const string COL_ADPTR_FOREIGN_REFUND = TEMP_COL_PREFIX + "ForeignRefund";

        /// <summary>
        /// Adapter temp column name of [_Foreign Tax Year End].
        /// </summary>
        public const string COL_ADPTR_FOREIGN_TAX_YEAR_END = TEMP_COL_PREFIX + "ForeignTaxYearEnd";

        /// <summary>
        /// Adapter temp column name of [_Expected Number of Bs].
        /// </summary>
        public const string COL_ADPTR_EXPECTED_NUMBER_OF_BS = TEMP_COL_PREFIX + "ExpectedNumberOfBs";

        /// <summary>
        /// Adapter temp column name of [_Is Foreign].
        /// </summary>
        public const string COL_ADPTR_IS_FOREIGN = TEMP_COL_PREFIX + "IsForeign";

        /// <summary>
        /// Tax year to which this filing applies, inferred from the first record that contains a value.  
        /// </summary>
        public int TaxYear = 0;

        /// <summary>
        /// Holds the results of the adaptor's processing, including both errors and warnings.
        /// </summary>
        private List<ValidationResult> _Results = new List<ValidationResult>();
        
        /// <summary>
        /// Temporary holder of the adapted data table during processing.
        /// </summary>
        private DataTable _AdaptedDataTable;

        /// <summary>
        /// Holds the DataTable as it existed before adaptation, so the MainController can
        /// produce to the UI both the Original and Adapted raw data.
        /// </summary>
        private DataTable _OriginalDataTable;

        /// <summary>
        /// Works directly on the table it is given and fills in adapter columns step by step. Each
        /// early return hands back the results gathered so far, together with the table in whatever
        /// state it had reached at that point. A caller must not assume that an AdaptorResult holds
        /// only adapter columns. That is true only when the method runs through to its final
        /// return.
        /// </summary>
        public AdaptorResult Adapt(DataTable dataTable)
		{
            // The adapted table is the caller's own DataTable instance, not a copy. Every marker,
            // default value, removed column and renamed column below is therefore also visible
            // through the argument the caller passed in.
            _AdaptedDataTable = dataTable;
            // A fresh list keeps a second call on the same instance from reporting the previous
            // file's problems.
            _Results = new List<ValidationResult>();

            if (_AdaptedDataTable == null)
            {
                _Results.Add(new ValidationResult(95, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 
                    1, 0, "The file does not contain any data."));
                return this.AdaptorResult;
            }


            // The copy is taken before any marker, default or column change is applied.
            // OriginalDataTable therefore shows the upload exactly as it was received.
            _OriginalDataTable = dataTable.Copy();
            _AdaptedDataTable.TableName = "SwiftCaForm592";

            // When the header check fails, the result holds only header errors. By then some
            // correctly named but differently cased headers may already have been renamed to the
            // expected spelling.
            if (!CsvFileHasValidColumns()) return this.AdaptorResult;
            
            // Check to see if Withhold Agent data is present on file.  A Withhold Agent record
            // is required and must be the second row of data in the file.  Enough data must be 
            // present for validating the withholding agent data, which is processed first.
            if (!CsvFileContainsBs())
            {
                // Two rows are the minimum: row 0 for the agent and row 1 for the first payee.
                // Later code reads Rows[1] directly in IsFormForeign, and several loops start at
                // index 1, so both rows must exist before anything else runs.
                _Results.Add(new ValidationResult(94, ValidationResultState.ERROR, FILE_PROCESSING_ERROR,
                    2, 0, "Not enough data was submitted for processing.  The file must contain "
                        + "one row of Withhold Agent data and a minimum of one row of Taxpayer data."));
                return this.AdaptorResult;
            }

            // Stops before any adapter column exists if the agent row carries payee-only data. The
            // check covers income type, income subject to withholding and amount withheld.
            if (!CheckWithholdingAgentRow()) return this.AdaptorResult;

            // Add adapter columns
            AddAdapterColumns();

            CheckRequiredValue(COL_1023S_ID_TYPE, true);
            CheckRequiredValue(COL_1023S_ID_NUMBER, true);
            CheckRequiredValue(COL_1023S_ADDRESS_LINE1, true);
            CheckRequiredValue(COL_1023S_CITY, true);
            // IsFormForeign writes Y or N into the _IsForeign column, so it can only be called
            // after AddAdapterColumns. When the form is foreign, the agent row must also supply
            // Foreign Tax Year End.
            if (IsFormForeign()) CheckRequiredValue(COL_1023S_FOREIGN_TAX_YEAR_END, true);

            // checks and fills in for empty required columns.
            CheckRequiredValue(COL_1023S_INCOME_TYPE, false);
            // These checks run from row 1 only, because CheckWithholdingAgentRow has already
            // required these three fields to be empty on row 0. An empty payee value gets error
            // 1812, 1912 or 2012 and becomes "<>".
            CheckRequiredValue(COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING, false);
            CheckRequiredValue(COL_1023S_AMOUNT_WITHHELD, false);

            // Check defaults
            SetDefaultIdType(0, COL_1023S_ID_TYPE, new IdType(IdType.Values.None).Name);
            // Defaults run after the required checks, so cells already marked "<>" are not
            // overwritten. The ID Type default above applies only when ID Type and ID Number are
            // both empty, giving warning 411, which AdaptIdColumns later removes. The Country
            // default "USA" gives warning 1611 on every row with an empty country, the agent row
            // included.
            SetDefault(0, COL_1023S_COUNTRY, "USA");

            // Check for specification

            CheckFieldSpecification(1, COL_1023S_PAYEE_NUMBER, 5, new Regex("^[0-9]*$"));
            // Payee Num, checked just above from row 1, is cut to 5 characters with warning 101,
            // and a non-digit gives error 102. ID Number first gets a format-only check with
            // length 0, so nothing is cut: up to 12 digits or error 302. The next call adds the
            // 12-character limit and skips any row this one wrapped. AdaptIdColumns later reads
            // the wrapped markers through its copy in _IdNumber.
            CheckFieldSpecification(0, COL_1023S_ID_NUMBER, 0, new Regex("^[0-9]{0,12}$"));
            CheckFieldSpecification(0, COL_1023S_ID_NUMBER, 12, new Regex("^[0-9]*$"));
            // Letters and spaces only. A failure gives error 403, and the value is wrapped so the
            // fuzzy enum lookup on the next line skips it.
            CheckFieldSpecification(0, COL_1023S_ID_TYPE, new Regex("^[A-Za-z ]*$"));
            // Tries an exact IdType match first, then a near match with similarity 0.85 and
            // maxOffset 3. A near match is substituted with warning 406. No match at all writes
            // the Unknown entry's name with error 405.
            CheckFieldSpecification(0, COL_1023S_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85F, 3);

            // Each name limit comes from the constants at the top of the class. An over-long value
            // is cut to that limit with warning (column × 100) + 1 before the character check
            // runs. A format error therefore quotes the original text, while the cell now holds
            // the shortened one. The allowed characters include the umlauts and ß that
            // AdaptNameColumns later expands.
            CheckFieldSpecification(0, COL_1023S_FIRST_NAME, COL_ADPTR_FIRST_NAME_MAX_LENGTH, new Regex(@"^[A-Za-z \-ÄäßÖöÜü]*$"));
            CheckFieldSpecification(0, COL_1023S_MIDDLE_INITIAL, COL_ADPTR_MIDDLE_INITIAL_MAX_LENGTH, new Regex("^[A-Za-z ÄäßÖöÜü]*$"));
            CheckFieldSpecification(0, COL_1023S_LAST_NAME, COL_ADPTR_LAST_NAME_MAX_LENGTH, new Regex(@"^[A-Za-z \-ÄäßÖöÜü]*$"));
            CheckFieldSpecification(0, COL_1023S_OTHER_NAME_LINE1, COL_ADPTR_OTHER_NAME_LINE1_MAX_LENGTH, new Regex(@"^[A-Za-z0-9 \-\.,&ÄäßÖöÜü]*$"));
            CheckFieldSpecification(0, COL_1023S_OTHER_NAME_LINE2, COL_ADPTR_OTHER_NAME_LINE2_MAX_LENGTH, new Regex(@"^[A-Za-z0-9 \-\.,&ÄäßÖöÜü]*$"));

            // Both address lines are cut hard at 30 characters, because truncateOnSpace is false.
            // Periods, commas, apostrophes and backticks are allowed here, but AdaptAddressColumns
            // strips them later.
            CheckFieldSpecification(0, COL_1023S_ADDRESS_LINE1, COL_ADPTR_ADDRESS_LINE1_MAX_LENGTH, new Regex("^[0-9A-Za-z ÄäßÖöÜü#/\\-,`'\\.]*$"), false, false);
            CheckFieldSpecification(0, COL_1023S_ADDRESS_LINE2, COL_ADPTR_ADDRESS_LINE2_MAX_LENGTH, new Regex("^[0-9A-Za-z ÄäßÖöÜü#/\\-,`'\\.]*$"), false, false);
            CheckFieldSpecification(0, COL_1023S_CITY, COL_ADPTR_CITY_MAX_LENGTH, new Regex("^[A-Za-z0-9 \\-ÄäßÖöÜü]*$"));
            // The letter check comes first. The exact AccountUsState lookup on the next line has
            // no default: an unmatched state gets error 1304 and is emptied rather than wrapped. A
            // matched state is replaced by the enum's Value, not its Name.
            CheckFieldSpecification(0, COL_1023S_STATE, new Regex("^[A-Za-z ]*$"));
            CheckFieldSpecification(0, COL_1023S_STATE, typeof(AccountUsState), null);
            // The ranges {0,5} and {0,4} let an empty ZIP pass. Errors here are 1403 and 1503, and
            // a failing value is wrapped.
            CheckFieldSpecification(0, COL_1023S_ZIP5, new Regex(@"^[0-9]{0,5}$"));
            CheckFieldSpecification(0, COL_1023S_ZIP4, new Regex(@"^[0-9]{0,4}$"));
            // Country is checked after SetDefault, so an empty country has already become "USA" by
            // this point.
            CheckFieldSpecification(0, COL_1023S_COUNTRY, COL_ADPTR_COUNTRY_MAX_LENGTH, new Regex("^[A-Za-z0-9 ÄäßÖöÜü]*$"), false, false);
            // Runs only on domestic forms and only on the agent row. Because blankWarning is true,
            // an empty value still goes through the lookup instead of being skipped. The failure
            // message then changes to the empty-field wording, as shown in the enum overload.
            if (!IsFormForeign()) CheckFieldSpecification(0, COL_1023S_DOMESTIC_QUARTER, typeof(DomesticQuarter), null, true, true);
            // The fallback income type depends on the form kind: IndependentContractor for
            // domestic forms, ForeignPartner for foreign ones. Rows start at 1 because the agent
            // row must have an empty income type.
            if (!IsFormForeign()) CheckFieldSpecification(1, COL_1023S_INCOME_TYPE, typeof(IncomeType592B), IncomeType592B.Values.IndependentContractor, 0.85F, 3);
            else CheckFieldSpecification(1, COL_1023S_INCOME_TYPE, typeof(IncomeType592B), IncomeType592B.Values.ForeignPartner, 0.85F, 3);
            // The amount pattern allows an optional leading $, at most ten integer digits (plain
            // or comma-grouped) and up to two decimals. "$1,234.5" and "1234567890" pass, while
            // "12345678901" and "1.234" fail. Errors are 1903 and 2003. Empty cells were already
            // turned into "<>" above and are skipped here.
            CheckFieldSpecification(1, COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING, new Regex(@"^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$"));
            CheckFieldSpecification(1, COL_1023S_AMOUNT_WITHHELD, new Regex(@"^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$"));
            // The leading "^$|" alternative makes these amounts optional. They are checked from
            // row 0, so the agent row's foreign balance fields are covered. A failing value is
            // wrapped and then left out by AdaptCurrencyColumn.
            CheckFieldSpecification(0, COL_1023S_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            CheckFieldSpecification(0, COL_1023S_PRIOR_PAYMENTS, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            CheckFieldSpecification(0, COL_1023S_FOREIGN_OVERPAYMENT, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            CheckFieldSpecification(0, COL_1023S_FOREIGN_PRIOR_YEAR_CREDIT, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            CheckFieldSpecification(0, COL_1023S_FOREIGN_BALANCE_DUE, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            CheckFieldSpecification(0, COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            CheckFieldSpecification(0, COL_1023S_FOREIGN_REFUND, new Regex(@"^$|(^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$)"));
            // Month and day may be one or two digits, and the year may be two digits or 20
            // followed by two digits. So "3/5/24" and "12/31/2024" pass, while "3/5/1999" fails
            // with error 2803. The final true limits the check to the agent row.
            if (IsFormForeign()) CheckFieldSpecification(0, COL_1023S_FOREIGN_TAX_YEAR_END, new Regex("^[0-9]{1,2}/[0-9]{1,2}/([0-9]{2}|20[0-9]{2})$"), true);

            // Adapt column values
            AdaptTaxYearColumn();
            // AdaptTaxYearColumn, just before this, fills _TaxYear. AdaptIdColumns and
            // AdaptNameColumns both parse that value as an integer to pick their rule set.
            // AdaptNameColumns also reads the ID Type that AdaptIdColumns may have replaced, so
            // these three calls must stay in this order.
            AdaptIdColumns();
            AdaptNameColumns();
            AdaptAddressColumns();
            AdaptDomesticQuarterColumn();
            // Copies payee income types only. Row 0's _IncomeType stays empty until
            // CheckFormIncomeType builds the combined list there.
            AdaptColumn(1, COL_1023S_INCOME_TYPE, COL_ADPTR_INCOME_TYPE);
            // These two write per-payee amounts only. The row 0 totals come later from
            // CheckFormTotalIncomeSubjectToWithholding and CheckFormTotalAmountWithheld.
            AdaptIncomeSubjectToWithholdingColumn();
            AdaptAmountWithheldColumn();
            // The optional amounts start at row 0. An empty value becomes 0, a wrapped value
            // leaves the target empty, and anything else is parsed with ParseCurrency.
            AdaptCurrencyColumn(0, COL_1023S_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY, COL_ADPTR_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY);
            AdaptCurrencyColumn(0, COL_1023S_PRIOR_PAYMENTS, COL_ADPTR_PRIOR_PAYMENTS);
            AdaptCurrencyColumn(0, COL_1023S_FOREIGN_PRIOR_YEAR_CREDIT, COL_ADPTR_FOREIGN_PRIOR_YEAR_CREDIT);
            AdaptCurrencyColumn(0, COL_1023S_FOREIGN_BALANCE_DUE, COL_ADPTR_FOREIGN_BALANCE_DUE);
            AdaptCurrencyColumn(0, COL_1023S_FOREIGN_OVERPAYMENT, COL_ADPTR_FOREIGN_OVERPAYMENT);
            // Handles only the agent row. The payee rows' _ForeignCreditToNextYear cells are not
            // filled by any step in Adapt.
            AdaptForeignCreditToNextYearColumn();
            AdaptCurrencyColumn(0, COL_1023S_FOREIGN_REFUND, COL_ADPTR_FOREIGN_REFUND);
            // For foreign forms, AdaptForeignRefundColumn rewrites row 0's _ForeignRefund, which
            // was already set on the line above. It adds a conflict check against Foreign Balance
            // Due. On domestic forms the plain copy stands.
            if (IsFormForeign())
            {
                AdaptForeignTaxYearEndColumn();
                AdaptForeignRefundColumn();
            }

            // Check form wide conditions, including domestic/foreign, etc.
            CheckFormSingleTaxYear();
            // Both totals sum the raw payee columns, not the adapter columns. They write their
            // result into row 0, whose adapter cells were left empty by the per-payee passes.
            CheckFormTotalIncomeSubjectToWithholding();
            CheckFormTotalAmountWithheld();
            // Must follow the income type enum pass so that names are compared in their normalized
            // spelling. Mixed domestic and foreign types get error 1821.
            CheckFormIncomeType();

            // Remove the source columns, leaving only the adapted columns.
            Remove1023SColumns();

            // Renames the adapter columns, which are temporarily prefixed with an
            // underscore, stripping off the prefix.
            RenameAdapterColumns();

            // After Remove1023SColumns and RenameAdapterColumns have run, the table holds only
            // former adapter columns, under names such as "TaxYear", "IdNumber" and "IsForeign".
            return this.AdaptorResult;
        }

        /// <summary>
        /// Each read sorts the shared result list in place and then wraps the current table and
        /// results in a new AdaptorResult.
        /// </summary>
        public AdaptorResult AdaptorResult
        {
            get
            {
                // Because the sort happens in place, the Results property also returns the sorted
                // order once this property has been read. List.Sort is not stable, so results that
                // CompareByRowColumn ranks equal may swap their relative order.
                SortResults();
                return new AdaptorResult(_AdaptedDataTable, new ValidationResultCollection(_Results));
            }
        }

        /// <summary>
        /// Some validation logic requires temporary columns that contain adapted data
        /// that is then used later to validate additional fields.
        /// </summary>
        private void AddAdapterColumns()
        {
            // All 28 adapter columns are String-typed and start with the underscore prefix, which
            // is what keeps them from removal by Remove1023SColumns. After adding them, row 0's
            // _ExpectedNumberOfBs receives the payee count; for example, a table of 4 rows stores
            // 3.
            _AdaptedDataTable.Columns.Add(COL_ADPTR_TAX_YEAR, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_ID_NUMBER, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_ID_TYPE, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_INDIVIDUAL_OTHER, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_LINE2_FIRST_NAME, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_MIDDLE_INITIAL, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_LINE1_LAST_NAME, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_ADDRESS_LINE1, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_ADDRESS_LINE2, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_CITY, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_STATE, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_ZIP5, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_ZIP4, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_COUNTRY, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_DOMESTIC_QUARTER, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_INCOME_TYPE, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_INCOME_SUBJECT_TO_WITHHOLDING, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_AMOUNT_WITHHELD, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_PRIOR_PAYMENTS, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_FOREIGN_PRIOR_YEAR_CREDIT, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_FOREIGN_BALANCE_DUE, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_FOREIGN_OVERPAYMENT, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_FOREIGN_CREDIT_TO_NEXT_YEAR, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_FOREIGN_REFUND, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_FOREIGN_TAX_YEAR_END, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_EXPECTED_NUMBER_OF_BS, typeof(String));
            _AdaptedDataTable.Columns.Add(COL_ADPTR_IS_FOREIGN, typeof(String));

            // Count B records.  If more than one row is present in the CSV file,
            // then there is at Least one row of data.  The number of B records
            // is therefore the number of total rows minus one.
            _AdaptedDataTable.Rows[0][COL_ADPTR_EXPECTED_NUMBER_OF_BS] = _AdaptedDataTable.Rows.Count - 1;
        }

        /// <summary>
        /// Removes the 1023S columns from the data table, leaving only the adapted columns.
        /// </summary>
        private void Remove1023SColumns()
        {
            // Columns to remove are gathered first and removed in a second loop. Removing from
            // Columns while a foreach is enumerating it would throw InvalidOperationException.
            // None of the 28 source headers starts with "_", so all of them are removed.
            List<DataColumn> columnsToRemove = new List<DataColumn>();

            foreach (DataColumn dc in _AdaptedDataTable.Columns)
            {
                if (!dc.ColumnName.StartsWith(TEMP_COL_PREFIX))
                {
                    columnsToRemove.Add(dc);
                }
            }

            foreach (DataColumn dc in columnsToRemove)
            {
                _AdaptedDataTable.Columns.Remove(dc);
            }
        }

        /// <summary>
        /// Renames the adapter columns, which are temporarily prefixed with an underscore, stripping off the prefix.
        /// </summary>
        private void RenameAdapterColumns()
        {
            // Must run after Remove1023SColumns, when every remaining column carries exactly one
            // prefix. Substring(1) then turns "_TaxYear" into "TaxYear". A second run would cut
            // the first real letter from every name.
            foreach (DataColumn dc in _AdaptedDataTable.Columns)
            {
                // Only one prefix should be present on the column name.
                dc.ColumnName = dc.ColumnName.Substring(1);
            }
        }

        /// <summary>
        /// Tests that the CSV file contains the required columns.
        /// </summary>
        /// <returns>True if the CSV file has the correct columns, false otherwise.</returns>
        private Boolean CsvFileHasValidColumns()
        {
            Boolean valid = false;

            if (_AdaptedDataTable != null)
            {
                if (_AdaptedDataTable.Columns.Count < 28)
                {
                    _Results.Add(new ValidationResult(90, ValidationResultState.ERROR, FILE_PROCESSING_ERROR,
                        1, 0, "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count
                        + "], is less than the 28 required columns."));
                }

                if (_AdaptedDataTable.Columns.Count > 28)
                {
                    _Results.Add(new ValidationResult(91, ValidationResultState.ERROR, FILE_PROCESSING_ERROR,
                        1, 0, "The number of columns in the file, [" + _AdaptedDataTable.Columns.Count
                        + "], is greater than the 28 required columns."));
                }

                if (_AdaptedDataTable.Columns.Count == 28) // Correct number of fields is expected.
                {
                    // Each ColumnHeaderIsValid call comes before "&& valid". If it came after, a
                    // single bad header would short-circuit the remaining calls. As written, every
                    // wrong header is reported in one pass, and valid ends up true only if all 28
                    // matched.
                    valid = ColumnHeaderIsValid(0, COL_1023S_PAYEE_NUMBER);
                    valid = ColumnHeaderIsValid(1, COL_1023S_TAX_YEAR) && valid;
                    valid = ColumnHeaderIsValid(2, COL_1023S_ID_NUMBER) && valid;
                    valid = ColumnHeaderIsValid(3, COL_1023S_ID_TYPE) && valid;
                    valid = ColumnHeaderIsValid(4, COL_1023S_FIRST_NAME) && valid;
                    valid = ColumnHeaderIsValid(5, COL_1023S_MIDDLE_INITIAL) && valid;
                    valid = ColumnHeaderIsValid(6, COL_1023S_LAST_NAME) && valid;
                    valid = ColumnHeaderIsValid(7, COL_1023S_OTHER_NAME_LINE1) && valid;
                    valid = ColumnHeaderIsValid(8, COL_1023S_OTHER_NAME_LINE2) && valid;
                    valid = ColumnHeaderIsValid(9, COL_1023S_ADDRESS_LINE1) && valid;
                    valid = ColumnHeaderIsValid(10, COL_1023S_ADDRESS_LINE2) && valid;
                    valid = ColumnHeaderIsValid(11, COL_1023S_CITY) && valid;
                    valid = ColumnHeaderIsValid(12, COL_1023S_STATE) && valid;
                    valid = ColumnHeaderIsValid(13, COL_1023S_ZIP5) && valid;
                    valid = ColumnHeaderIsValid(14, COL_1023S_ZIP4) && valid;
                    valid = ColumnHeaderIsValid(15, COL_1023S_COUNTRY) && valid;
                    valid = ColumnHeaderIsValid(16, COL_1023S_DOMESTIC_QUARTER) && valid;
                    valid = ColumnHeaderIsValid(17, COL_1023S_INCOME_TYPE) && valid;
                    valid = ColumnHeaderIsValid(18, COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING) && valid;
                    valid = ColumnHeaderIsValid(19, COL_1023S_AMOUNT_WITHHELD) && valid;
                    valid = ColumnHeaderIsValid(20, COL_1023S_AMOUNT_WITHHELD_BY_ANOTHER_ENTITY) && valid;
                    valid = ColumnHeaderIsValid(21, COL_1023S_PRIOR_PAYMENTS) && valid;
                    valid = ColumnHeaderIsValid(22, COL_1023S_FOREIGN_PRIOR_YEAR_CREDIT) && valid;
                    valid = ColumnHeaderIsValid(23, COL_1023S_FOREIGN_BALANCE_DUE) && valid;
                    valid = ColumnHeaderIsValid(24, COL_1023S_FOREIGN_OVERPAYMENT) && valid;
                    valid = ColumnHeaderIsValid(25, COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR) && valid;
                    valid = ColumnHeaderIsValid(26, COL_1023S_FOREIGN_REFUND) && valid;
                    valid = ColumnHeaderIsValid(27, COL_1023S_FOREIGN_TAX_YEAR_END) && valid;
                }
            }

            return valid;
        }

        /// <summary>
        /// Checks to see if a column header at a particular ordinal position is correct.
        /// </summary>
        /// <param name="columnOrdinal">The position of the column being tested.</param>
        /// <param name="columnName">The expected name of the column.</param>
        /// <returns>True if the header is correct, false otherwise.</returns>
        private Boolean ColumnHeaderIsValid(int columnOrdinal, String columnName)
        {
            // For example, ordinal 3 (ID Type) gives (3 + 1) × 100 + 93 = 493. The reported column
            // is the same 1-based number.
            int code = ((columnOrdinal + 1) * 100) + 93;
            Boolean valid = false;

            if (_AdaptedDataTable.Columns[columnOrdinal].ColumnName == columnName)
            {
                valid = true; // Header is exactly as expected.
            }
            else if (_AdaptedDataTable.Columns[columnOrdinal].ColumnName.ToLower() == columnName.ToLower())
            {
                // Headers match, assuming different case.  Correct result to file
                // and allow processing to continue.
                _AdaptedDataTable.Columns[columnOrdinal].ColumnName = columnName;
                // Renaming to the exact constant gives the rest of the class and the final output
                // one spelling. For example, "tax year" becomes "Tax Year" and no result is
                // recorded for it.
                valid = true;
            }
            else
            {
                _Results.Add(new ValidationResult(code, ValidationResultState.ERROR, columnName,
                    1, columnOrdinal + 1, "The column header [" + _AdaptedDataTable.Columns[columnOrdinal].ColumnName
                    + "] is different from the expected column header [" + columnName + "]."));
            }

            return valid;
        }

        /// <summary>
        /// Checks to see if the CSV file contains one or more B forms.
        /// </summary>
        /// <returns>True if the file contains one or more B forms, false otherwise.</returns>
        private Boolean CsvFileContainsBs()
        {
            // More than one row means the agent row plus at least one payee row.
            if (_AdaptedDataTable != null)
            {
                if (_AdaptedDataTable.Rows.Count > 1) return true;
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Checks that the withholding agent data is correct.
        /// </summary>
        /// <returns>True if the withholding agent data is valid, false otherwise.</returns>
        private bool CheckWithholdingAgentRow()
        {
            Boolean valid = true;

            if (_AdaptedDataTable.Rows[0][COL_1023S_INCOME_TYPE].ToString() != String.Empty)
            {
                valid = false;
                _Results.Add(new ValidationResult(
                    ((_AdaptedDataTable.Columns[COL_1023S_INCOME_TYPE].Ordinal + 1) * 100) + 92, 
                    ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2,
                    _AdaptedDataTable.Columns[COL_1023S_INCOME_TYPE].Ordinal + 1,
                    "Unexpected data was entered on the Withholding Agent line. " +
                    "Enter tax form data beginning at line 3 of the file."));
            }

            if (_AdaptedDataTable.Rows[0][COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].ToString()
                != String.Empty)
            {
                valid = false;
                _Results.Add(new ValidationResult(
                    ((_AdaptedDataTable.Columns[COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].Ordinal + 1) 
                        * 100) + 92,
                    ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2,
                    _AdaptedDataTable.Columns[COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].Ordinal + 1,
                    "Unexpected data was entered on the Withholding Agent line. " +
                    "Enter tax form data beginning at line 3 of the file."));
            }

            if (_AdaptedDataTable.Rows[0][COL_1023S_AMOUNT_WITHHELD].ToString()
                != String.Empty)
            {
                valid = false;
                _Results.Add(new ValidationResult(
                    ((_AdaptedDataTable.Columns[COL_1023S_AMOUNT_WITHHELD].Ordinal + 1)
                        * 100) + 92,
                    ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2,
                    _AdaptedDataTable.Columns[COL_1023S_AMOUNT_WITHHELD].Ordinal + 1,
                    "Unexpected data was entered on the Withholding Agent line. " +
                    "Enter tax form data beginning at line 3 of the file."));
            }

            return valid;
        }

        /// <summary>
        /// Adapts the Tax Year column.
        /// </summary>
        private void AdaptTaxYearColumn()
        {
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1) * 100) + 20;
            string inferredValue = null;

            // Reset on each call, so a value from an earlier file does not survive.
            TaxYear = 0;

            // Find first instance of tax year that complies with the regex
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // The first pass looks only at payee rows and picks the first one whose tax year
                // is exactly four digits; the agent row's own Tax Year is never consulted. The
                // chosen value also goes into row 0's _TaxYear, which AdaptIdColumns and
                // AdaptNameColumns parse for the agent row.
                if (Regex.IsMatch(_AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR].ToString(),
                    "^[0-9]{4}$"))
                {
                    inferredValue = _AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR].ToString();
                    AdaptedDataTable.Rows[0][COL_ADPTR_TAX_YEAR] = inferredValue;
                    if (TaxYear != 0) TaxYear = Int32.Parse(inferredValue);
                    break;
                }
            }

            // For example, payee years "", "2023" and "20x3" give an inferred value of 2023. The
            // first row gets warning 222 and takes 2023, the second is copied as is, and the third
            // gets warning 252 and is changed to 2023.
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (IsFieldInError(COL_1023S_TAX_YEAR, i))
                {
                    // Do nothing, didn't pass the spec and has already been tagged.
                }
                else if (_AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR].ToString() == String.Empty)
                {
                    // Tax year is empty/missing.  Cannot generate.
                    if (inferredValue == null)
                    {
                        // With no four-digit year anywhere, error 212 is reported and this row's
                        // _TaxYear stays empty.
                        _Results.Add(new ValidationResult(
                            ((_AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1) * 100) + 12,
                            ValidationResultState.ERROR, COL_1023S_TAX_YEAR, i + 2,
                            _AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1,
                            "The required field is empty."));
                        }
                    else
                    {
                        // Warning 222 is reported and the inferred year is placed only in the
                        // adapter column. The source cell stays empty.
                        _Results.Add(new ValidationResult(
                            ((_AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1) * 100) + 22,
                            ValidationResultState.WARNING, COL_1023S_TAX_YEAR, i + 2,
                            _AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1,
                            "The required field value is empty.  The '" + COL_1023S_TAX_YEAR
                            + "' value of [" + inferredValue + "] will be inferred from the first "
                            + "Tax Year record."));
                        _AdaptedDataTable.Rows[i][COL_ADPTR_TAX_YEAR] = inferredValue;
                    }
                }
                else if (!Regex.IsMatch(_AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR].ToString(), @"^([0-9]{4}|)$"))
                {
                    // Tax year doesn't pass regex
                    if (inferredValue == null)
                    {
                        // Empty values were handled above, so reaching this branch means any
                        // non-empty value that is not exactly four digits. Without an inferred
                        // year that is error 203, and the row's _TaxYear stays empty.
                        _Results.Add(new ValidationResult(((_AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1) * 100) + 3,
                            ValidationResultState.ERROR, COL_1023S_TAX_YEAR, i + 2, _AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1,
                            "The field value[" + _AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR]
                            + "] does not meet the field specification.  Please check the field length "
                            + "and format."));
                    }
                    else
                    {
                        // Warning 252 quotes the rejected value and the replacement, and only the
                        // adapter column is changed.
                        _Results.Add(new ValidationResult(((_AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1) * 100) + 52,
                            ValidationResultState.WARNING, COL_1023S_TAX_YEAR, i + 2, _AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1,
                            "The field value [" + _AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR]
                            + "] is invalid, so the value of the '" + COL_1023S_TAX_YEAR
                            + "' field will be changed from [" + _AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR] + "] to [" + inferredValue + "]."));
                        _AdaptedDataTable.Rows[i][COL_ADPTR_TAX_YEAR] = inferredValue;
                        // TaxYear follows the most recent row processed, so after the loop it
                        // holds the year of the last payee row that got a value.
                        TaxYear = Int32.Parse(inferredValue);
                    }
                }
                else // Tax year passes regex
                {
                    // For example, payee years "2023" and "2024" leave TaxYear at 2024.
                    // CheckFormSingleTaxYear, not this method, reports that the years differ.
                    _AdaptedDataTable.Rows[i][COL_ADPTR_TAX_YEAR] = _AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR];
                    TaxYear = Int32.Parse(_AdaptedDataTable.Rows[i][COL_1023S_TAX_YEAR].ToString());
                }
            }
        }

        /// <summary>
        /// Adapts the ID Type adapter column.
        /// </summary>
        private void AdaptIdColumns()
        {
            // These digit counts drive the compatibility tests below: 9 digits for TPID and FEIN
            // (the messages also tie 9 to SSN and ITIN), 7 for CACORP and 12 for SOSL.
            const int TPID_LEN = 9;
            const int FEIN_LEN = 9;
            const int CACORP_LEN = 7;
            const int SOSL_LEN = 12;

            // Base 320 for the ID Number column. The method reports 321 for a conflict under the
            // earlier rule set, 323 for one under the later rule set, and 322 for an empty number
            // paired with a non-empty type.
            int idTpidErrCode = ((_AdaptedDataTable.Columns[COL_1023S_ID_NUMBER].Ordinal + 1) * 100) + 20;

            // Cycle through detail lines
            for (int row = 0; row < _AdaptedDataTable.Rows.Count; row++)
            {
                //Set the value of the _ID Number column.
                _AdaptedDataTable.Rows[row][COL_ADPTR_ID_NUMBER] =
                    _AdaptedDataTable.Rows[row][COL_1023S_ID_NUMBER];

                // If the ID Number field is in error, then clear out all but the 
                // base spec checks for the ID Number and skip processing.
                ClearResults(row + 2, (_AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1),
                    ((_AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1) * 100)
                    + 11);

                // Before this, each row, the agent row included, copies ID Number into _IdNumber,
                // markers and all. The default warning 411 for this line's ID Type is also
                // removed. The length counts characters of the possibly shortened value; anything
                // over 12 digits was already wrapped.
                int idNumberLength = _AdaptedDataTable.Rows[row][COL_1023S_ID_NUMBER].ToString().Length;

                // A wrapped ID Type skips all further ID work, and its _IdType cell stays empty.
                if (IsFieldInError(COL_1023S_ID_TYPE, row))
                {
                    // Do nothing, skip to next row.
                    continue;
                }
                // A row left without a year (error 212 or 203) takes neither rule set below.
                else if (Int32.TryParse(_AdaptedDataTable.Rows[row][COL_ADPTR_TAX_YEAR].ToString(), out int taxYear) && taxYear <= 2021 && (
                ((idNumberLength != 0) && (idNumberLength <= 6 || idNumberLength == 8 || idNumberLength == 10 || idNumberLength == 11) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.Unknown.ToString().ToUpper())) ||
                ((idNumberLength == CACORP_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.CaCorp.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.Unknown.ToString().ToUpper())) ||
                ((idNumberLength == TPID_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.SSN.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.ITIN.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.Unknown.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.FEIN.ToString().ToUpper())) ||
                ((idNumberLength == SOSL_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.Unknown.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.SOSL.ToString().ToUpper())) ||
                ((idNumberLength == CACORP_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.SOSL.ToString().ToUpper())) ||
                ((idNumberLength == CACORP_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.FEIN.ToString().ToUpper())) ||
                ((idNumberLength == TPID_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.CaCorp.ToString().ToUpper())) ||
                ((idNumberLength == SOSL_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.CaCorp.ToString().ToUpper())) ||
                ((idNumberLength == SOSL_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.FEIN.ToString().ToUpper())) ||
                ((idNumberLength == FEIN_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.TPID.ToString().ToUpper())) ||
                ((idNumberLength == FEIN_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.SOSL.ToString().ToUpper()))))
                {
                    // Supplied ID Number does not pass the "some other weird"
                    // specific tests.  These are all conditions where an empty
                    // value is invalid or where something entered doesn't pass
                    // the basic regex and length checks.

                    if (IsFieldInError(COL_ADPTR_ID_NUMBER, row))
                    {
                        // Do Nothing, skip to next row.  This is already noted above. 
                        ClearResults(row + 2, (_AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1));
                        // The number itself failed its format check, so all ID Type results for
                        // this line were removed above. The row is skipped with _IdType left
                        // empty.
                        continue;
                    }
                    else
                    {
                        // Reached when, for tax year 2021 or earlier, the digit count conflicts
                        // with the ID Type. Lengths 1–6, 8, 10 and 11 fit only Unknown. 7 digits
                        // fit CACORP or Unknown, 9 fit SSN, ITIN, FEIN or Unknown, and 12 fit SOSL
                        // or Unknown. For example, 7 digits typed FEIN gives error 321.
                        ANameableEnum unknown = ANameableEnum.ToObject(typeof(IdType),
                            IdType.Values.Unknown.ToString());
                        _Results.Add(new ValidationResult(idTpidErrCode + 1,
                            ValidationResultState.ERROR, COL_1023S_ID_NUMBER,
                            row + 2, _AdaptedDataTable.Columns[COL_1023S_ID_NUMBER].Ordinal + 1,
                            "The field '" + COL_1023S_ID_NUMBER
                            + "' must be 9 digits when the '" + COL_1023S_ID_TYPE + "' is "
                            + "SSN/ITIN, TPID, or FEIN, 7 digits when CACORP and 12 digits when SOSL."));
                        // The replacement is the Unknown entry's Value, and it is then copied into
                        // _IdType at the end of the loop body. AdaptNameColumns treats Unknown as
                        // acceptable for non-individual names.
                        _AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE] =
                            unknown.Value.ToString();
                    }
                }//before 2022
                else if (taxYear > 2021 && (
                ((idNumberLength != 0) && (idNumberLength <= 6 || idNumberLength == 8 || idNumberLength == 10 || idNumberLength == 11) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.Unknown.ToString().ToUpper())) ||
                ((idNumberLength == CACORP_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.CaCorp.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.SOSL.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.None.ToString().ToUpper())) ||
                ((idNumberLength == CACORP_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.FEIN.ToString().ToUpper())) ||
                ((idNumberLength == TPID_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.CaCorp.ToString().ToUpper())) ||
                ((idNumberLength == SOSL_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.CaCorp.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.SOSL.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.None.ToString().ToUpper())) ||
                ((idNumberLength == TPID_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.FEIN.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.ITIN.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.SSN.ToString().ToUpper()) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() != IdType.Values.None.ToString().ToUpper())) ||
                ((idNumberLength == SOSL_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.FEIN.ToString().ToUpper())) ||
                ((idNumberLength == FEIN_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.TPID.ToString().ToUpper())) ||
                ((idNumberLength == FEIN_LEN) && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.SOSL.ToString().ToUpper()))))
                {
                    // Supplied ID Number does not pass the "some other weird"
                    // specific tests.  These are all conditions where an empty
                    // value is invalid or where something entered doesn't pass
                    // the basic regex and length checks.

                    if (IsFieldInError(COL_ADPTR_ID_NUMBER, row))
                    {
                        // Do Nothing, skip to next row.  This is already noted above. 
                        ClearResults(row + 2, (_AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1));
                        continue;
                    }
                    else
                    {
                        // Reached when, for tax year 2022 or later, the digit count conflicts with
                        // the ID Type. Lengths 1–6, 8, 10 and 11 fit only Unknown. 7 or 12 digits
                        // fit CACORP, SOSL or None, and 9 digits fit FEIN, ITIN, SSN or None. For
                        // example, 9 digits typed TPID gives error 323.
                        ANameableEnum unknown = ANameableEnum.ToObject(typeof(IdType),
                            IdType.Values.Unknown.ToString());
                        _Results.Add(new ValidationResult(idTpidErrCode + 3,
                            ValidationResultState.ERROR, COL_1023S_ID_NUMBER,
                            row + 2, _AdaptedDataTable.Columns[COL_1023S_ID_NUMBER].Ordinal + 1,
                            "The field '" + COL_1023S_ID_NUMBER
                            + "' must be 9 digits when the '" + COL_1023S_ID_TYPE + "' is "
                            + "SSN/ITIN, TPID, or FEIN, 7 or 12 digits when CACORP or SOSL."));
                        _AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE] =
                            unknown.Value.ToString();
                    }
                }
                else
                {
                    // Does the ID Number pass the "check if zero" test?
                    if (idNumberLength == 0
                        && (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                        != IdType.Values.None.ToString().ToUpper()))
                    {
                        // Doesn't pass, notify and update the data.

                        ANameableEnum none = ANameableEnum.ToObject(typeof(IdType),
                            IdType.Values.None.ToString());
                        // An empty number is never caught by the length tests above, because they
                        // require a non-zero length. This branch therefore handles it. For
                        // example, a blank ID Number with ID Type "SSN" gives error 322 and the
                        // type becomes None's Value.
                        _Results.Add(new ValidationResult(idTpidErrCode + 2, ValidationResultState.ERROR, 
                            COL_1023S_ID_NUMBER, row + 2, _AdaptedDataTable.Columns[COL_1023S_ID_NUMBER].Ordinal + 1,
                            "The field '" + COL_1023S_ID_NUMBER
                            + "' is empty, so the value of the '" + COL_1023S_ID_TYPE + "' field [" + _AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE]
                            + "] must also be blank."));
                        _AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE] =
                            none.Value.ToString();
                    }
                }

                // Runs for every row that did not hit a continue, so _IdType carries any
                // replacement made above.
                _AdaptedDataTable.Rows[row][COL_ADPTR_ID_TYPE] =
                    _AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE];
            }
        }

        /// <summary>
        /// Adapts the name columns.  Must be called after AdaptIdColumns so that
        /// the _ID Type adapter column values are available.
        /// </summary>
        private void AdaptNameColumns()
        {
            // Base 520 from the First Name column. The method reports 521 for both name kinds, 522
            // for neither, 523 for a missing first name and 524 for a missing last name. It also
            // reports 525 for a moved Other name (a warning), 526 for a business ID on an
            // individual, 527 for an individual ID on an Other name, and 528 for an SSN on a
            // trust. Row 0 is processed too.
            int namesErrCode = ((_AdaptedDataTable.Columns[COL_1023S_FIRST_NAME].Ordinal + 1) * 100) + 20;

            // For each row, determine the nature of taxpayer information.  The code to process the
            // name fields is based on the available information, rather than a flag provided in the
            // input file.

            for (int row = 0; row < _AdaptedDataTable.Rows.Count; row++)
            {
                //Determine whether each row is an individual or an other entity.
                Boolean individualInferred = IsIndividualInferred(_AdaptedDataTable.Rows[row]);
                // The kind is inferred from which fields hold text. A row with only MI filled
                // counts as an individual and then fails with error 523 for the missing first
                // name.
                Boolean otherInferred = IsOtherInferred(_AdaptedDataTable.Rows[row]);

                // Is an individual name and an Other name provided?  This is an error.
                if (individualInferred && otherInferred)
                {
                    // No adapter name columns are written for this row, so _IndividualOrOther
                    // stays empty.
                    _Results.Add(new ValidationResult(namesErrCode + 1,
                        ValidationResultState.ERROR, COL_1023S_FIRST_NAME, row + 2,
                        _AdaptedDataTable.Columns[COL_1023S_FIRST_NAME].Ordinal + 1,
                        "Both Individual and Other name fields were provided."));

                }
                else if (!individualInferred && !otherInferred)
                {
                    // No name data at all. As with the case above, the row's adapter name columns
                    // stay empty.
                    _Results.Add(new ValidationResult(namesErrCode + 2, ValidationResultState.ERROR,
                        COL_1023S_FIRST_NAME, row + 2, _AdaptedDataTable.Columns[COL_1023S_FIRST_NAME].Ordinal + 1,
                        "Neither Individual nor Other name fields were provided."));
                }
                else // Determine Individual versus Other, and move the data around accordingly.
                {
                    if (individualInferred)
                    {
                        if (_AdaptedDataTable.Rows[row][COL_1023S_FIRST_NAME].ToString() == String.Empty)
                        {
                            // The individual checks stop at the first missing part. An empty first
                            // name is reported even when the last name is empty too.
                            _Results.Add(new ValidationResult(namesErrCode + 3,
                                ValidationResultState.ERROR, COL_1023S_FIRST_NAME, row + 2,
                                _AdaptedDataTable.Columns[COL_1023S_FIRST_NAME].Ordinal + 1,
                                "The field '" + COL_1023S_FIRST_NAME + "' cannot be empty when "
                                + "an individual name is inferred."));
                        }
                        else if (_AdaptedDataTable.Rows[row][COL_1023S_LAST_NAME].ToString() == String.Empty)
                        {
                            // With the first name present, an empty last name gets 524, and the
                            // row's adapter name columns stay empty.
                            _Results.Add(new ValidationResult(namesErrCode + 4,
                                ValidationResultState.ERROR, COL_1023S_LAST_NAME, row + 2,
                                _AdaptedDataTable.Columns[COL_1023S_LAST_NAME].Ordinal + 1,
                                "The field '" + COL_1023S_LAST_NAME + "' cannot be empty when "
                                + "an individual name is inferred."));
                        }
                        else
                        {
                            // Both branches apply the same test: CACORP, FEIN and SOSL are
                            // rejected for an individual with 526. The test is skipped when ID
                            // Type is wrapped, because that cell already carries its own error.
                            if (Int32.TryParse(_AdaptedDataTable.Rows[row][COL_ADPTR_TAX_YEAR].ToString(), out int taxYear) && taxYear <= 2021)
                            {
                                if (((_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.CaCorp.ToString().ToUpper())
                                    || (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                                    == IdType.Values.FEIN.ToString().ToUpper())
                                    || (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                                    == IdType.Values.SOSL.ToString().ToUpper()))
                                    && !IsFieldInError(COL_1023S_ID_TYPE, row))
                                {
                                    // The error does not stop the name copy below, so the
                                    // individual's name is still adapted.
                                    _Results.Add(new ValidationResult(namesErrCode + 6,
                                       ValidationResultState.ERROR, COL_1023S_ID_TYPE, row + 2,
                                       _AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1,
                                       "The field '" + COL_1023S_ID_TYPE + "' cannot be a "
                                       + "FEIN, CACORP or SOSL when an individual name is entered."));
                                }
                            }
                            else
                            {
                                if (((_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper() == IdType.Values.CaCorp.ToString().ToUpper())
                                    || (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                                    == IdType.Values.FEIN.ToString().ToUpper())
                                    || (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                                    == IdType.Values.SOSL.ToString().ToUpper()))
                                    && !IsFieldInError(COL_1023S_ID_TYPE, row))
                                {
                                    _Results.Add(new ValidationResult(namesErrCode + 6,
                                       ValidationResultState.ERROR, COL_1023S_ID_TYPE, row + 2,
                                       _AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1,
                                       "The field '" + COL_1023S_ID_TYPE + "' cannot be a "
                                       + "FEIN, CACORP, or SOSL when an individual name is entered."));
                                }
                            }
                            // Umlauts are expanded and the result re-cut to the limit before
                            // hyphens become spaces. For example, "Müller-Lüdenscheidt" becomes
                            // "Mueller-Luedenscheidt", is cut to 17 characters as
                            // "Mueller-Luedensch", and ends as "Mueller Luedensch". The re-cut is
                            // needed because expansion can push a value back over the length that
                            // CheckFieldSpecification enforced.
                            _AdaptedDataTable.Rows[row][COL_ADPTR_LINE1_LAST_NAME] =
                                ReplaceGermanUmlauts(
                                _AdaptedDataTable.Rows[row][COL_1023S_LAST_NAME].ToString(),
                                COL_ADPTR_LAST_NAME_MAX_LENGTH).Replace("-", " ");
                            _AdaptedDataTable.Rows[row][COL_ADPTR_LINE2_FIRST_NAME] =
                                ReplaceGermanUmlauts(
                                _AdaptedDataTable.Rows[row][COL_1023S_FIRST_NAME].ToString(),
                                COL_ADPTR_FIRST_NAME_MAX_LENGTH).Replace("-", " ");
                            _AdaptedDataTable.Rows[row][COL_ADPTR_MIDDLE_INITIAL] =
                                ReplaceGermanUmlauts(
                                _AdaptedDataTable.Rows[row][COL_1023S_MIDDLE_INITIAL].ToString(),
                                COL_ADPTR_MIDDLE_INITIAL_MAX_LENGTH);
                            // "I" marks an individual. "O" below marks an Other entity. An empty
                            // value means the row's name was rejected.
                            _AdaptedDataTable.Rows[row][COL_ADPTR_INDIVIDUAL_OTHER] = "I";
                            
                        }
                    }
                    else //this must be "O" - "Other"
                    {
                        if (_AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE1].ToString() ==
                            String.Empty)
                        {
                            _Results.Add(new ValidationResult(namesErrCode + 5,
                                ValidationResultState.WARNING, COL_1023S_OTHER_NAME_LINE1, row + 2,
                                _AdaptedDataTable.Columns[COL_1023S_OTHER_NAME_LINE1].Ordinal + 1,
                                "The field '" + COL_1023S_OTHER_NAME_LINE1 + "' was empty, but the "
                                + "field '" + COL_1023S_OTHER_NAME_LINE2 + "' contained a value."));
                            _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE1] =
                                _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE2];
                            _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE2] =
                                String.Empty;
                            
                        }
                        // For an Other name, the accepted types are CACORP, FEIN, SOSL, Unknown
                        // and None. SSN, ITIN, TPID or any other entry gets 527, unless ID Type is
                        // already wrapped.
                        if ((_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                        != IdType.Values.CaCorp.ToString().ToUpper()) &&
                        (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                        != IdType.Values.FEIN.ToString().ToUpper()) &&
                        (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                        != IdType.Values.SOSL.ToString().ToUpper()) &&
                        (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                        != IdType.Values.Unknown.ToString().ToUpper()) &&
                        (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                        != IdType.Values.None.ToString().ToUpper())
                        && !IsFieldInError(COL_1023S_ID_TYPE, row))
                        {
                            _Results.Add(new ValidationResult(namesErrCode + 7,
                                ValidationResultState.ERROR, COL_1023S_ID_TYPE, row + 2,
                                _AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1,
                                "The field '" + COL_1023S_ID_TYPE + "' must be a "
                                + "FEIN, CACORP or SOSL when '" + COL_1023S_OTHER_NAME_LINE1
                                + "' field is entered."));
                        
                            // IsTrustInferred is case-sensitive, so both lines are upper-cased
                            // first. For example, "Smith Family Trust" with ID Type SSN adds 528
                            // on top of 527.
                            if (_AdaptedDataTable.Rows[row][COL_1023S_ID_TYPE].ToString().ToUpper()
                                == IdType.Values.SSN.ToString().ToUpper()
                                && (IsTrustInferred(
                                _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE1].ToString().ToUpper())
                                || IsTrustInferred(
                                _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE2].ToString().ToUpper())))
                            {
                                _Results.Add(new ValidationResult(namesErrCode + 8,
                                    ValidationResultState.ERROR, COL_1023S_ID_TYPE, row + 2,
                                    _AdaptedDataTable.Columns[COL_1023S_ID_TYPE].Ordinal + 1,
                                    "The field '" + COL_1023S_ID_TYPE + "' cannot be an "
                                    + "SSN when the name infers a Trust."));
                            }
                    
                        }
                        // Each Other line is expanded, re-cut to 35 characters, and has hyphens
                        // turned into spaces and periods and commas removed. For example, "Smith &
                        // Co., Inc." becomes "Smith & Co Inc". Cutting before stripping means the
                        // final text can be shorter than 35.
                        _AdaptedDataTable.Rows[row][COL_ADPTR_LINE1_LAST_NAME] =
                                ReplaceGermanUmlauts(
                                _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE1].ToString(),
                                COL_ADPTR_OTHER_NAME_LINE1_MAX_LENGTH).Replace("-", " "  ).Replace(".", "").Replace(",", "");
                            _AdaptedDataTable.Rows[row][COL_ADPTR_LINE2_FIRST_NAME] =
                                ReplaceGermanUmlauts(
                                _AdaptedDataTable.Rows[row][COL_1023S_OTHER_NAME_LINE2].ToString(),
                                COL_ADPTR_OTHER_NAME_LINE2_MAX_LENGTH).Replace("-", " ").Replace(".", "").Replace(",", "");
                            _AdaptedDataTable.Rows[row][COL_ADPTR_INDIVIDUAL_OTHER] = "O";
                    }
                }
            }
        }

        /// <summary>
        /// Adapts the address columns.
        /// </summary>
        private void AdaptAddressColumns()
        {
            // Row 0 is included, so the agent's address is adapted by the same rules as each
            // payee's.
            for (int row = 0; row < _AdaptedDataTable.Rows.Count; row++)
            {
                // Removing warning 1611 drops the "USA" Country default note for this line. The
                // adapter address columns stay empty, so no address is produced for the row.
                if (IsFieldInError(COL_1023S_ADDRESS_LINE1, row))
                {
                    // Address Line 1 is in error, default to no record.
                    // This assumes that all required columns in this data
                    // type are not empty, which they should not be per specification.

                    ClearResults(row + 2, _AdaptedDataTable.Columns[COL_1023S_COUNTRY].Ordinal + 1,
                        ((_AdaptedDataTable.Columns[COL_1023S_COUNTRY].Ordinal + 1) * 100) + 11);
                }
                else if (_AdaptedDataTable.Rows[row][COL_1023S_ADDRESS_LINE1].ToString() ==
                    String.Empty && _AdaptedDataTable.Rows[row][COL_1023S_ADDRESS_LINE2].ToString()
                    == String.Empty && _AdaptedDataTable.Rows[row][COL_1023S_CITY].ToString()
                    == String.Empty && _AdaptedDataTable.Rows[row][COL_1023S_STATE].ToString()
                    == String.Empty && _AdaptedDataTable.Rows[row][COL_1023S_ZIP5].ToString()
                    == String.Empty && _AdaptedDataTable.Rows[row][COL_1023S_ZIP4].ToString()
                    == String.Empty)
                {
                    // The address line 1 is empty, but no errors were found.
                    // Presume that there is no information provided by the
                    // client to prevent a record from being generated.  Clear
                    // any warnings or other errors generated by this set of rows.

                    ClearResults(row + 2, _AdaptedDataTable.Columns[COL_1023S_COUNTRY].Ordinal + 1,
                        ((_AdaptedDataTable.Columns[COL_1023S_COUNTRY].Ordinal + 1) * 100) + 11);
                }
                else
                {
                    // Umlauts are expanded and the line re-cut to 30 characters, then periods,
                    // commas, apostrophes and backticks are removed. For example, "12 Main St.,
                    // Apt. 4" becomes "12 Main St Apt 4".
                    _AdaptedDataTable.Rows[row][COL_ADPTR_ADDRESS_LINE1] =
                        ReplaceGermanUmlauts(
                        _AdaptedDataTable.Rows[row][COL_1023S_ADDRESS_LINE1].ToString(),
                        COL_ADPTR_ADDRESS_LINE1_MAX_LENGTH).Replace(".", string.Empty).Replace(",", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty);
                    _AdaptedDataTable.Rows[row][COL_ADPTR_ADDRESS_LINE2] =
                        ReplaceGermanUmlauts(
                        _AdaptedDataTable.Rows[row][COL_1023S_ADDRESS_LINE2].ToString(),
                        COL_ADPTR_ADDRESS_LINE2_MAX_LENGTH).Replace(".", string.Empty).Replace(",", string.Empty).Replace("'", string.Empty).Replace("`", string.Empty);
                    // Hyphens become spaces after the 17-character cut. For example,
                    // "Wilkes-Barre" becomes "Wilkes Barre".
                    _AdaptedDataTable.Rows[row][COL_ADPTR_CITY] =
                        ReplaceGermanUmlauts(
                        _AdaptedDataTable.Rows[row][COL_1023S_CITY].ToString(),
                        COL_ADPTR_CITY_MAX_LENGTH).Replace("-", " ");
                    // State holds whatever the enum pass left in the cell: the matched entry's
                    // Value, or an empty string when no entry matched.
                    _AdaptedDataTable.Rows[row][COL_ADPTR_STATE] =
                        _AdaptedDataTable.Rows[row][COL_1023S_STATE];
                    _AdaptedDataTable.Rows[row][COL_ADPTR_ZIP5] =
                        _AdaptedDataTable.Rows[row][COL_1023S_ZIP5];
                    _AdaptedDataTable.Rows[row][COL_ADPTR_ZIP4] =
                        _AdaptedDataTable.Rows[row][COL_1023S_ZIP4];
                    _AdaptedDataTable.Rows[row][COL_ADPTR_COUNTRY] =
                        ReplaceGermanUmlauts(
                        _AdaptedDataTable.Rows[row][COL_1023S_COUNTRY].ToString(),
                        COL_ADPTR_COUNTRY_MAX_LENGTH);
                }
            }
        }

        /// <summary>
        /// Adapts the Domestic Quarter column.
        /// </summary>
        private void AdaptDomesticQuarterColumn()
        {
            // Domestic Quarter will either contain a non-empty value or be empty.  The value
            // is not in error no matter what, because the only logic that gets applied regards
            // the value is checking to see if the field was empty or not.

            Boolean isForeignForm = IsFormForeign();

            // The domestic quarter is form-wide and kept only on row 0. A foreign form always
            // stores 0 there, whatever was entered.
            if (isForeignForm)
            {
                _AdaptedDataTable.Rows[0][COL_ADPTR_DOMESTIC_QUARTER] = 0;
            }
            else
            {
                // A wrapped quarter leaves row 0's _DomesticQuarter empty. An empty one stores 0,
                // and any other value is copied as text.
                if (IsFieldInError(COL_1023S_DOMESTIC_QUARTER, 0)) return;
                if (_AdaptedDataTable.Rows[0][COL_1023S_DOMESTIC_QUARTER].ToString()
                    == String.Empty) _AdaptedDataTable.Rows[0][COL_ADPTR_DOMESTIC_QUARTER] = 0;
                else _AdaptedDataTable.Rows[0][COL_ADPTR_DOMESTIC_QUARTER] =
                    _AdaptedDataTable.Rows[0][COL_1023S_DOMESTIC_QUARTER].ToString();
            }
        }

        /// <summary>
        /// Adapts the Income Subject to Withholding adapter column.
        /// </summary>
        private void AdaptIncomeSubjectToWithholdingColumn()
        {
            // Base 1920 for the Income Subject to Withholding column. This method adds only error
            // 1921 for a zero amount.
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].Ordinal + 1) * 100) + 20;

            for (int row = 1; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING, row))
                {
                    // Do nothing, skip to next row.
                }
                else
                {
                    // Matches zero-valued entries such as "0", "00.0" and ".00". Empty cells would
                    // match too, but CheckRequiredValue has already turned them into "<>".
                    Regex zeroIncome = new Regex("^([0]{0,10}(\\.[0]{0,2})?|(\\.[0]{2})?)$");
                    if (zeroIncome.IsMatch(_AdaptedDataTable.Rows[row][COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].ToString()))
                    {
                        // The zero error is recorded, but the amount is still parsed and stored
                        // below, so the payee row keeps a 0 in _Income.
                        _Results.Add(new ValidationResult(errCode + 1,
                        ValidationResultState.ERROR, COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING, row + 2,
                        _AdaptedDataTable.Columns[COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].Ordinal + 1,
                        "The field '" + COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING
                        + "' contains a zero dollar amount."));
                    }
                    _AdaptedDataTable.Rows[row][COL_ADPTR_INCOME_SUBJECT_TO_WITHHOLDING] =
                        ParseCurrency(
                        _AdaptedDataTable.Rows[row][COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].ToString());
                }
            }
        }

        /// <summary>
        /// Adapts the Amount Withheld adapter column.
        /// </summary>
        private void AdaptAmountWithheldColumn()
        {
            // Base 2020 for the Amount Withheld column. Only 2021 is added here, under the same
            // zero rule as income.
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_AMOUNT_WITHHELD].Ordinal + 1) * 100) + 20;

            for (int row = 1; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(COL_1023S_AMOUNT_WITHHELD, row))
                {
                    // Do nothing, skip to next row.
                }
                else
                {
                    // The same zero pattern as for income, so "0.00" and ".00" both count as zero.
                    Regex zeroAmount = new Regex("^([0]{0,10}(\\.[0]{0,2})?|(\\.[0]{2})?)$");
                    if (zeroAmount.IsMatch(_AdaptedDataTable.Rows[row][COL_1023S_AMOUNT_WITHHELD].ToString()))
                    {
                        _Results.Add(new ValidationResult(errCode + 1,
                        ValidationResultState.ERROR, COL_1023S_AMOUNT_WITHHELD, row + 2,
                        _AdaptedDataTable.Columns[COL_1023S_AMOUNT_WITHHELD].Ordinal + 1,
                        "The field '" + COL_1023S_AMOUNT_WITHHELD
                        + "' contains a zero dollar amount."));
                    }
                    // As with income, a zero amount is reported but still stored.
                    _AdaptedDataTable.Rows[row][COL_ADPTR_AMOUNT_WITHHELD] =
                        ParseCurrency(
                        _AdaptedDataTable.Rows[row][COL_1023S_AMOUNT_WITHHELD].ToString());
                }
            }
        }

        /// <summary>
        /// Adapts the Foreign Credit to Next Year field(s), checking that if a foreign balance has
        /// been declared, that no credit to the next year can also exist.
        /// </summary>
        private void AdaptForeignCreditToNextYearColumn()
        {
            // Base 2620 for Foreign Credit to Next Year (column 26), so the conflict error below
            // is 2623.
            int errCode =
                ((_AdaptedDataTable.Columns[COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].Ordinal + 1)
                * 100) + 20;

            // If either amount is wrapped, the method returns early and row 0's
            // _ForeignCreditToNextYear stays empty.
            if (IsFieldInError(COL_1023S_FOREIGN_BALANCE_DUE, 0))
            {
                return;
            }

            if (IsFieldInError(COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR, 0))
            {
                return;
            }

            // Both values passed the optional-amount pattern, so ParseCurrency can read them, and
            // an empty one counts as 0. For example, a balance due of "100.00" with a credit of
            // "25" gives error 2623.
            if (ParseCurrency(_AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_BALANCE_DUE].ToString())
                > (decimal)0.0
                && ParseCurrency(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].ToString())
                > (decimal)0.0)
            {
                _Results.Add(new ValidationResult(errCode + 3,
                    ValidationResultState.ERROR, COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR, 2,
                    _AdaptedDataTable.Columns[COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].Ordinal + 1,
                    "The field '" + COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR
                    + "' cannot contain an amount when the '" + COL_1023S_FOREIGN_BALANCE_DUE
                    + "' contains an amount."));
            }

            // The credit is stored even when the conflict error was raised.
            _AdaptedDataTable.Rows[0][COL_ADPTR_FOREIGN_CREDIT_TO_NEXT_YEAR] =
                ParseCurrency(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].ToString());
        }

        /// <summary>
        /// Adapts the Foreign Refund column, checking for validity with respect to the Foreign Credit
        /// to Next Year column if present.
        /// </summary>
        private void AdaptForeignRefundColumn()
        {
            // Base 2720 for Foreign Refund (column 27), so the conflict error below is 2725. This
            // method runs only for foreign forms.
            int errCode =
                ((_AdaptedDataTable.Columns[COL_1023S_FOREIGN_REFUND].Ordinal + 1)
                * 100) + 20;

            if (IsFieldInError(COL_1023S_FOREIGN_BALANCE_DUE, 0))
            {
                return;
            }

            if (IsFieldInError(COL_1023S_FOREIGN_REFUND, 0))
            {
                return;
            }

            // A refund cannot coexist with a positive balance due. For example, a balance of "50"
            // with a refund of "10" gives 2725.
            if (ParseCurrency(_AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_BALANCE_DUE].ToString())
                > (decimal)0.0
                && ParseCurrency(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_REFUND].ToString())
                > (decimal)0.0)
            {
                _Results.Add(new ValidationResult(errCode + 5,
                    ValidationResultState.ERROR, COL_1023S_FOREIGN_REFUND, 2,
                    _AdaptedDataTable.Columns[COL_1023S_FOREIGN_REFUND].Ordinal + 1,
                    "The field '" + COL_1023S_FOREIGN_REFUND
                    + "' cannot contain an amount when the '" + COL_1023S_FOREIGN_BALANCE_DUE
                    + "' contains an amount."));
            }

            // Overwrites the value set by AdaptCurrencyColumn earlier in Adapt with the same
            // parsed amount, whether or not the conflict was reported.
            _AdaptedDataTable.Rows[0][COL_ADPTR_FOREIGN_REFUND] =
                ParseCurrency(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_REFUND].ToString());
        }

        /// <summary>
        /// Adapts the Foreign Tax Year End field.
        /// </summary>
        private void AdaptForeignTaxYearEndColumn()
        {
            // Base 2820 for Foreign Tax Year End (column 28), so an impossible calendar date gives
            // 2822.
            int errCode =
                ((_AdaptedDataTable.Columns[COL_1023S_FOREIGN_TAX_YEAR_END].Ordinal + 1)
                * 100) + 20;

            if (IsFieldInError(COL_1023S_FOREIGN_TAX_YEAR_END, 0))
            {
                return;
            }

            // The field passed the m/d/y pattern, so DateIsValid can split and parse it without
            // format failures.
            if (DateIsValid(_AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END].ToString()))
            {
                // Month and day are left-padded to two digits. For example, "3/5/24" starts as
                // "03/05".
                _AdaptedDataTable.Rows[0][COL_ADPTR_FOREIGN_TAX_YEAR_END] =
                    _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END].ToString()
                        .Split('/')[0].PadLeft(2, '0') + "/" +
                    _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END].ToString()
                        .Split('/')[1].PadLeft(2, '0');

                if (_AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END].ToString()
                    .Split('/')[2].Length == 2)
                {
                    // A two-digit year is prefixed with 20, so "3/5/24" ends as "03/05/2024". A
                    // four-digit year, as in "12/31/2024", is appended as written.
                    _AdaptedDataTable.Rows[0][COL_ADPTR_FOREIGN_TAX_YEAR_END] +=
                        "/20" + _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END]
                        .ToString().Split('/')[2];
                }
                else
                {
                    _AdaptedDataTable.Rows[0][COL_ADPTR_FOREIGN_TAX_YEAR_END] +=
                        "/" + _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END]
                        .ToString().Split('/')[2];
                }
            }
            else
            {
                // For example, "2/30/2024" passes the pattern but fails DateIsValid, gives error
                // 2822, and leaves _ForeignTaxYearEnd empty.
                _Results.Add(new ValidationResult(errCode + 2,
                    ValidationResultState.ERROR, COL_1023S_FOREIGN_TAX_YEAR_END, 2,
                    _AdaptedDataTable.Columns[COL_1023S_FOREIGN_TAX_YEAR_END].Ordinal + 1,
                    "The field '" + COL_1023S_FOREIGN_TAX_YEAR_END
                    + "' contains an invalid date [" + _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END]
                    + "]."));
            }
        }

        /// <summary>
        /// Checks form wide conditions for the tax year.  If more than one tax year was informed,
        /// notes an error.
        /// </summary>
        private void CheckFormSingleTaxYear()
        {
            // Base 250 for the Tax Year column, so a mismatch gives 251.
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1) * 100) + 50;
            string inferredValue = null;

            for (int row = 1; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(COL_1023S_TAX_YEAR, row))
                {
                    // Do Nothing, the field has already been identified as in error.
                }
                else if (inferredValue == null) // Get the inferred tax year from the first instance.
                {
                    // The first payee row whose Tax Year is not wrapped sets the reference, using
                    // the _TaxYear value, including any value inferred by AdaptTaxYearColumn.
                    inferredValue = _AdaptedDataTable.Rows[row][COL_ADPTR_TAX_YEAR].ToString();
                }
                else // Compare each subsequent value to the inferred value.  If different, notify
                {
                    if (_AdaptedDataTable.Rows[row][COL_ADPTR_TAX_YEAR].ToString() != inferredValue)
                    {
                        _Results.Add(new ValidationResult(errCode + 1,
                            ValidationResultState.ERROR, COL_1023S_TAX_YEAR, row + 2,
                            _AdaptedDataTable.Columns[COL_1023S_TAX_YEAR].Ordinal + 1,
                            "The field value [" + _AdaptedDataTable.Rows[row][COL_ADPTR_TAX_YEAR]
                            + "] is not consistent with prior records that indicate a 'Tax Year' of [" + inferredValue
                            + "]."));
                    }
                }
            }
        }

        /// <summary>
        /// Checks form total income subject to withholding, including that the total is lower than the maximum limit of
        /// 9,999,999,999.99.
        /// </summary>
        /// <returns>True if the sum is valid, false otherwise.</returns>
        private Boolean CheckFormTotalIncomeSubjectToWithholding()
        {
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].Ordinal + 1) * 100) + 20;
            

            // This is the same ten-digit, two-decimal pattern used for single amounts, here
            // applied to the decimal sum's text.
            Regex maxCheck = new Regex(@"^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$");
            
            decimal totalIncome = (decimal)0.00;
            Boolean incomeValid = true;

            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // Check that all income amounts are present and valid, otherwise don't provide the total
                // to avoid having the total incorrectly be higher than the max.

                if (_AdaptedDataTable.Rows[i][COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].ToString() != "")
                {
                    // A "<>" cell from CheckRequiredValue is non-empty and fails the pattern. Such
                    // a cell clears incomeValid rather than adding to the total.
                    if (maxCheck.IsMatch(
                        _AdaptedDataTable.Rows[i][COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].ToString()))
                        totalIncome =
                            totalIncome + ParseCurrency(
                            _AdaptedDataTable.Rows[i][COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING]
                            .ToString());
                    else incomeValid = false;
                }
            }

            // The over-limit error is raised only when every non-empty row passed the pattern. For
            // example, 9,999,999,999.99 plus 0.01 sums to 10000000000.00, which has eleven integer
            // digits, so 1922 is reported. If any row failed the pattern, the else branch stores
            // the sum of the rows that passed.
            if (!maxCheck.IsMatch(totalIncome.ToString()) & incomeValid)
            {
                // Total fails maxCheck, notify with an error.
                _Results.Add(new ValidationResult(errCode + 2,
                            ValidationResultState.ERROR, COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING, 2,
                            _AdaptedDataTable.Columns[COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING].Ordinal + 1,
                            "The total " + COL_1023S_INCOME_SUBJECT_TO_WITHHOLDING
                            + " amount of [" + String.Format("{0:n}", totalIncome) + "] exceeds "
                            + "9,999,999,999.99.  Please check the values in that field."));

                return false;
            }
            else
            {
                // Total is fine, set it on the adapted data table and return.
                _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_SUBJECT_TO_WITHHOLDING] = totalIncome;
                // On the error path, row 0's _Income stays empty.
                return true;
            }
        }

        /// <summary>
        /// Checks form total amount and income withheld including that the total is lower than
        /// 9,999,999,999.99.
        /// </summary>
        /// <returns>True if the sum is valid, false otherwise.</returns>
        private Boolean CheckFormTotalAmountWithheld()
        {
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_AMOUNT_WITHHELD].Ordinal + 1) * 100) + 20;

            Regex maxCheck = new Regex(@"^\$?(\d{1}(\,\d{3}){1,3}|\d{2}(\,\d{3}){1,2}|\d{3}(\,\d{3}){1}|(\d{1,10}))(\.\d{0,2})?$");

            decimal totalWithheld = (decimal)0.00;
            Boolean withheldValid = true;

            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                // Check that all totalWithheld amounts are present and valid, otherwise don't provide the total
                // to avoid having the total incorrectly be higher than the max.

                if (_AdaptedDataTable.Rows[i][COL_1023S_AMOUNT_WITHHELD].ToString() != "")
                {
                    // As with income, wrapped or malformed cells set withheldValid to false and
                    // are left out of the sum.
                    if (maxCheck.IsMatch(_AdaptedDataTable.Rows[i][COL_1023S_AMOUNT_WITHHELD].ToString()))
                    {
                        totalWithheld += ParseCurrency(_AdaptedDataTable.Rows[i][COL_1023S_AMOUNT_WITHHELD].ToString());
                    }
                    else withheldValid = false;
                }
                
            }

            // Same rule as income: the limit error appears only when every non-empty row passed
            // the pattern. Otherwise the sum of the passing rows is stored on row 0.
            if (!maxCheck.IsMatch(totalWithheld.ToString()) & withheldValid)
            {
                // Total fails maxCheck, notify with an error.
                _Results.Add(new ValidationResult(errCode + 2,
                            ValidationResultState.ERROR, COL_1023S_AMOUNT_WITHHELD, 2,
                            _AdaptedDataTable.Columns[COL_1023S_AMOUNT_WITHHELD].Ordinal + 1,
                            "The total " + COL_1023S_AMOUNT_WITHHELD
                            + " of [" + String.Format("{0:n}", totalWithheld) + "] exceeds "
                            + "9,999,999,999.99. Please check the values in that field."));

                return false;
            }
            else
            {
                // Total is fine, set it on the adapted data table and return.
                _AdaptedDataTable.Rows[0][COL_ADPTR_AMOUNT_WITHHELD] = totalWithheld;
                return true;
            }
        }

        /// <summary>
        /// Checks the income type for which this filing is for and that it is not mixing types of formats (foreign with
        /// domestic).
        /// </summary>
        private void CheckFormIncomeType()
        {
            // Base 1820 for Income Type, so a mixed form gives 1821.
            int errCode = ((_AdaptedDataTable.Columns[COL_1023S_INCOME_TYPE].Ordinal + 1) * 100) + 20;

            Boolean isForeignForm = IsFormForeign();

            // On a foreign form, every payee must be ForeignPartner, compared by name without
            // regard to case. On a domestic form, no payee may be ForeignPartner. Only the first
            // offending row is reported, because of the break.
            if (isForeignForm)
            {
                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    ANameableEnum foreignPartner =
                        ANameableEnum.ToObject(typeof(IncomeType592B), IncomeType592B.Values.ForeignPartner.ToString());
                    if (foreignPartner.Name.ToUpper() != _AdaptedDataTable.Rows[i]
                        [COL_1023S_INCOME_TYPE].ToString().ToUpper())
                    {
                        _Results.Add(new ValidationResult(errCode + 1,
                                ValidationResultState.ERROR, COL_1023S_INCOME_TYPE, i + 2,
                                _AdaptedDataTable.Columns[COL_1023S_INCOME_TYPE].Ordinal + 1,
                                "The entries in the fields '" + COL_1023S_INCOME_TYPE
                                + "' contain both domestic and foreign income types."));
                        break;
                    }
                }
            }
            else
            {
                for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
                {
                    ANameableEnum foreignPartner =
                        ANameableEnum.ToObject(typeof(IncomeType592B), IncomeType592B.Values.ForeignPartner.ToString());
                    if (foreignPartner.Name.ToUpper() == _AdaptedDataTable.Rows[i]
                        [COL_1023S_INCOME_TYPE].ToString().ToUpper())
                    {
                        _Results.Add(new ValidationResult(errCode + 1,
                                ValidationResultState.ERROR, COL_1023S_INCOME_TYPE, i + 2,
                                _AdaptedDataTable.Columns[COL_1023S_INCOME_TYPE].Ordinal + 1,
                                "The entries in the fields '" + COL_1023S_INCOME_TYPE
                                + "' contain both domestic and foreign income types."));
                        break;
                    }
                }

            }

            // Builds a semicolon list of distinct payee income types on row 0, which starts empty.
            // For example, types A, B, A give "A;B;" here and "A;B" after the trim below.
            // Distinctness is tested with a substring search for "name;".
            for (int i = 1; i < _AdaptedDataTable.Rows.Count; i++)
            {
                if (!_AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE].ToString()
                    .Contains(_AdaptedDataTable.Rows[i][COL_1023S_INCOME_TYPE] + ";"))
                    _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE] =
                    _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE].ToString() +
                    _AdaptedDataTable.Rows[i][COL_1023S_INCOME_TYPE] + ";";
            }

            // When both BackupWithholding and Entertainment appear, Entertainment is dropped from
            // the list. For example, "Backup;Entertainment;" becomes "Backup;".
            if (_AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE].ToString()
                .Contains(new IncomeType592B(IncomeType592B.Values.BackupWithholding).Name + ";")
                && _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE].ToString()
                .Contains(new IncomeType592B(IncomeType592B.Values.Entertainment).Name + ";"))
                _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE] =
                _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE].ToString()
                .Replace(new IncomeType592B(IncomeType592B.Values.Entertainment).Name + ";", "");

            // Removes the separator left after the last name.
            _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE] =
                _AdaptedDataTable.Rows[0][COL_ADPTR_INCOME_TYPE].ToString().TrimEnd(';');
        }

        /// <summary>
        /// Checks to see if this form is for a foreign address and income type.
        /// </summary>
        /// <returns>True if foreign fields are used to infer a foreign form, false otherwise.</returns>
        private Boolean IsFormForeign()
        {
            // Foreign is inferred from row 0: any non-empty, non-zero foreign amount, or a
            // non-empty Foreign Tax Year End, is enough. The tax year end is tested with the
            // currency zero test, so any real date counts.
            Boolean isForeignForm = false;

            // Check for existence of values in the foreign columns first.  If the form does not have any
            // foreign data, check the income type to see if the client wants a foreign form, because
            // this is the requirement.

            if (!(
                CurrencyIsEmptyOrZero(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_PRIOR_YEAR_CREDIT].ToString()) &&
                CurrencyIsEmptyOrZero(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_BALANCE_DUE].ToString()) &&
                CurrencyIsEmptyOrZero(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_OVERPAYMENT].ToString()) &&
                CurrencyIsEmptyOrZero(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].ToString()) &&
                CurrencyIsEmptyOrZero(
                _AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_REFUND].ToString())
                ) ||
                !CurrencyIsEmptyOrZero(_AdaptedDataTable.Rows[0][COL_1023S_FOREIGN_TAX_YEAR_END].ToString()))
            {
                // Form appears to be foreign because at least one of the specific values
                // is present.
                isForeignForm = true;
            }

            if (!isForeignForm)
            {
                // Form doesn't appear to be foreign, so look at income type data to infer
                // foreign.
                if (_AdaptedDataTable.Rows[1][COL_1023S_INCOME_TYPE].ToString()
                    == new IncomeType592B(IncomeType592B.Values.ForeignPartner).Name)
                    isForeignForm = true;
            }

            // Each call rewrites _IsForeign, and Adapt calls this method several times. Earlier
            // steps rewrite row values, for example with enum names and "<...>" markers, so the
            // flag left in the table is the answer from the last call.
            if (isForeignForm)
            {
                _AdaptedDataTable.Rows[0][COL_ADPTR_IS_FOREIGN] = "Y";
            }
            else
            {
                _AdaptedDataTable.Rows[0][COL_ADPTR_IS_FOREIGN] = "N";
            }

            return isForeignForm;
        }

        /// <summary>
        /// Checks if a currency string is empty (or just spaces) or the equivalent of zero.
        /// </summary>
        /// <param name="currency">The currency string to check.</param>
        /// <returns>True if the currency is empty or zero, false otherwise.</returns>
        private static Boolean CurrencyIsEmptyOrZero(String currency)
        {
            // "0", "000." and "0.00" count as zero. "0.5", "$0" and ".00" do not, and neither does
            // any text wrapped in markers.
            if (currency == String.Empty) return true;
            else return Regex.IsMatch(currency, @"^0+\.?(0+)?$");
        }

        /// <summary>
        /// For the column specified performs field specification for the regular expression.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="regex">Regular expression.</param>
        private void CheckFieldSpecification(int startingIndex, string columnName, Regex regex)
        {
            // This overload checks every row from startingIndex, not just the agent row.
            CheckFieldSpecification(startingIndex, columnName, regex, false);
        }

        /// <summary>
        /// For the column specified performs field specification for the regular expression.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="regex">Regular expression.</param>
        /// <param name="isWithholdAgent">Denotes that the validation should only happen on the WithHold Agent Row.</param>
        private void CheckFieldSpecification(
            int startingIndex, string columnName, Regex regex, Boolean isWithholdAgent)
        {
            // A regex-only failure gives (column × 100) + 3, for example 1403 for Zip 5. No length
            // is enforced.
            int errCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 3;

            int maxIndex = _AdaptedDataTable.Rows.Count;

            // With isWithholdAgent set, only the single row at startingIndex is checked. Adapt
            // passes 0 here, meaning the agent row.
            if (isWithholdAgent) maxIndex = startingIndex + 1;
            

            for (int row = startingIndex; row < maxIndex; row++)
            {
                if (IsFieldInError(columnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else
                {
                    // Check regular expression if supplied.
                    if (regex != null)
                    {
                        if (!regex.IsMatch(_AdaptedDataTable.Rows[row][columnName].ToString()))
                        {
                            _Results.Add(new ValidationResult(errCode,
                                ValidationResultState.ERROR, columnName, row + 2,
                                _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                                "The field value [" + _AdaptedDataTable.Rows[row][columnName]
                                + "] does not meet the field specification.  Please check the field length "
                                + "and format."));
                            // The brackets keep the original text visible in the adapted table.
                            // They also make IsFieldInError true for this cell in every later
                            // step.
                            _AdaptedDataTable.Rows[row][columnName] = 
                                "<" + _AdaptedDataTable.Rows[row][columnName] + ">";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the column specified performs field specifications for length and regular 
        /// expression.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="length">Length of the field.</param>
        /// <param name="regex">The regular expression for the field.</param>
        private void CheckFieldSpecification(
            int startingIndex, string columnName, int length, Regex regex)
        {
            // Passes isWithholdAgent false, so all rows from startingIndex are checked.
            CheckFieldSpecification(startingIndex, columnName, length, regex, false);
        }

        /// <summary>
        /// For the column specified performs field specifications for length and regular 
        /// expression.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="length">Length of the field.</param>
        /// <param name="regex">The regular expression for the field.</param>
        /// <param name="isWithholdAgent">Denotes that the validation should only happen on the WithHold Agent Row.</param>
        private void CheckFieldSpecification(
            int startingIndex, string columnName, int length, Regex regex, Boolean isWithholdAgent)
        {
            // Passes truncateOnSpace false, so an over-long value is cut at exactly the limit.
            CheckFieldSpecification(startingIndex, columnName, length, regex, false, isWithholdAgent);
        }

        /// <summary>
        /// For the column specified performs field specifications for length and regular 
        /// expression.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="length">Length of the field.</param>
        /// <param name="regex">The regular expression for the field.</param>
        /// <param name="truncateOnSpace">Truncates the field at the last space that fits before
        /// the beginning of the next word if true, false otherwise</param>
        /// <param name="isWithholdAgent">Denotes that the validation should only happen on the WithHold Agent Row.</param>
        private void CheckFieldSpecification(
            int startingIndex, string columnName, int length, Regex regex, Boolean truncateOnSpace, 
            Boolean isWithholdAgent)
        {
            // Base (column × 100), so a length cut gives warning +1 and a format failure gives
            // error +2. For example, Last Name at column 7 gives 701 and 702.
            int errCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100);

            int maxIndex = _AdaptedDataTable.Rows.Count;

            if (isWithholdAgent) maxIndex = startingIndex + 1;

            for (int row = startingIndex; row < maxIndex; row++)
            {
                if (IsFieldInError(columnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else
                {
                    // The original text is captured before any cut, so the format error quotes
                    // what the user actually typed.
                    string originalValue = _AdaptedDataTable.Rows[row][columnName].ToString();
                    // Check length if supplied.

                    if (length > 0)
                    {
                        int maxLength = length;
                        if (_AdaptedDataTable.Rows[row][columnName].ToString().Length > maxLength)
                        {
                            string truncatedValue;

                            // For example, a Payee Num of "12345678" with limit 5 becomes "12345"
                            // with warning 101. When truncateOnSpace is set, TruncateStringOnSpace
                            // may cut back to an earlier word boundary.
                            if (truncateOnSpace)
                                truncatedValue = TruncateStringOnSpace(
                                    _AdaptedDataTable.Rows[row][columnName].ToString(), maxLength);
                            else truncatedValue =
                                _AdaptedDataTable.Rows[row][columnName].ToString().Substring(
                                0, maxLength);

                            _Results.Add(new ValidationResult(errCode + 1,
                                ValidationResultState.WARNING, columnName, row + 2,
                                _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                                "The field value [" + _AdaptedDataTable.Rows[row][columnName]
                                + "] does not meet the field specification length of ["
                                + maxLength + "] and has been truncated to ["
                                + truncatedValue + "]."));
                            _AdaptedDataTable.Rows[row][columnName] = truncatedValue;
                        }
                    }

                    // Check regular expression if supplied.
                    if (regex != null)
                    {
                        // The pattern is tested against the possibly shortened value. A value that
                        // becomes valid only after cutting keeps just the warning.
                        if (!regex.IsMatch(_AdaptedDataTable.Rows[row][columnName].ToString()))
                        {
                            _Results.Add(new ValidationResult(errCode + 2,
                                ValidationResultState.ERROR, columnName, row + 2,
                                _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                                "The field value [" + originalValue
                                + "] does not meet the field specification format."));
                            _AdaptedDataTable.Rows[row][columnName] = 
                                "<" + _AdaptedDataTable.Rows[row][columnName] + ">";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the column specified performs a lookup on a set of enumeration values to verify that
        /// the value matches one of its values.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="enumType">The enumeration type to look up against to verify the value.</param>
        /// <param name="defaultEnum">If the value supplied by the client does not match an enum value,
        /// the default enum is used.</param>
        private void CheckFieldSpecification(int startingIndex, string columnName, Type enumType, System.Enum defaultEnum)
        {
            // A similarity of 1.1 is at least 1, so only exact lookups are made and maxOffset is
            // never used.
            CheckFieldSpecification(startingIndex, columnName, enumType, defaultEnum, 1.1F, null);
        }

        /// <summary>
        /// For the column specified performs a lookup on a set of enumeration values to verify that
        /// the value matches one of its values.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="enumType">The enumeration type to look up against to verify the value.</param>
        /// <param name="defaultEnum">If the value supplied by the client does not match an enum value,
        /// the default enum is used.</param>
        /// <param name="blankWarning">Shows a warning message when true if the field being checked is blank, false otherwise.</param>
        /// <param name="isWithholdAgent">Denotes that the validation should only happen on the WithHold Agent Row.</param>
        private void CheckFieldSpecification(int startingIndex, string columnName, Type enumType, 
            System.Enum defaultEnum, Boolean blankWarning, Boolean isWithholdAgent)
        {
            // Also forces exact-only matching through the 1.1 similarity, while passing
            // blankWarning and isWithholdAgent through unchanged.
            CheckFieldSpecification(startingIndex, columnName, enumType, defaultEnum, 1.1F, null, blankWarning, isWithholdAgent);
        }

        /// <summary>
        /// For the column specified performs a lookup on a set of enumeration values to verify that
        /// the value matches one of its values.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="enumType">The enumeration type to look up against to verify the value.</param>
        /// <param name="defaultEnum">If the value supplied by the client does not match an enum value,
        /// the default enum is used.</param>
        /// <param name="similarity">Value between 0 and 1.  1 indicates that only exact matches
        /// using the Soundex algorithm will be applied, anything less than 1 indicates the percentage
        /// match that will be applied.</param>
        /// <param name="maxOffset">Only used when similarity is lower than 1, this allows
        /// the function to exclude matches that are too frae away, such as a difference in the length of a string.</param>
        private void CheckFieldSpecification(int startingIndex, string columnName, Type enumType,
            System.Enum defaultEnum, float similarity, int? maxOffset)
        {
            // Keeps the caller's similarity but turns off blankWarning and the agent-row
            // restriction.
            CheckFieldSpecification(startingIndex, columnName, enumType, defaultEnum, similarity, maxOffset, false, false);
        }

        /// <summary>
        /// For the column specified performs a lookup on a set of enumeration values to verify that
        /// the value matches one of its values.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="enumType">The enumeration type to look up against to verify the value.</param>
        /// <param name="defaultEnum">If the value supplied by the client does not match an enum value,
        /// the default enum is used.</param>
        /// <param name="similarity">Value between 0 and 1.  1 indicates that only exact matches
        /// using the Soundex algorithm will be matched, anything less than 1 indicates the percentage
        /// match that will be applied.</param>
        /// <param name="maxOffset">Only used when similarity is lower than 1, this allows
        /// the function to exclude matches that are too frae away, such as a difference in the length of a string.</param>
        /// <param name="blankWarning">Shows a warning message when true if the field being checked is blank, false otherwise.</param>
        /// <param name="isWithholdAgent">Denotes that the validation should only happen on the WithHold Agent Row.</param>
        private void CheckFieldSpecification(int startingIndex, string columnName, Type enumType,
            System.Enum defaultEnum, float similarity, int? maxOffset, Boolean blankWarning, Boolean isWithholdAgent)
        {
            // Base (column × 100) + 4 for no match without a default. +5 is for no match with a
            // default applied, and +6 is the warning for a near match. For example, ID Type gives
            // 404, 405 and 406.
            int errCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 4;

            int maxIndex = _AdaptedDataTable.Rows.Count;

            // Unlike the other overloads, this sets the upper bound to 1 regardless of
            // startingIndex. With startingIndex 0, only the agent row is checked.
            if (isWithholdAgent) maxIndex = 1;

            for (int row = startingIndex; row < maxIndex; row++)
            {
                Boolean alternate = false;

                if (IsFieldInError(columnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else // Field hasn't already been marked as invalid, do enum lookup.
                {
                    // Empty cells are skipped only when there is no default and no blank warning.
                    // For example, an empty State stays empty, while an empty Income Type is
                    // resolved to its default.
                    if (defaultEnum == null && _AdaptedDataTable.Rows[row][columnName].ToString() == String.Empty && blankWarning == false)
                        continue; // field is empty and will be removed later
                    ANameableEnum value;
                    // With a similarity of 1 or more, a failed exact lookup is final. Below 1,
                    // ANameableEnum.Match offers a near candidate.
                    if (similarity >= 1)
                    {
                        value = ANameableEnum.ToObject(enumType,
                                _AdaptedDataTable.Rows[row][columnName].ToString());
                    }
                    else
                    {
                        value = ANameableEnum.ToObject(enumType,
                                _AdaptedDataTable.Rows[row][columnName].ToString());
                        if (value == null)
                        {
                            // Exact match failed, go for an alternate.
                            ANameableEnum alternateEnum = ANameableEnum.Match(enumType,
                                _AdaptedDataTable.Rows[row][columnName].ToString(),
                                similarity, maxOffset);
                            if (alternateEnum != null)
                            {
                                // The near candidate is turned back into an enum object through
                                // its string form, and alternate records that a substitution
                                // happened.
                                value = ANameableEnum.ToObject(enumType,
                                    alternateEnum.ToString());
                            }
                            if (value != null) alternate = true;
                        }
                    }
                    if (value == null) // No match was found, including no match when an alternate lookup was performed.
                    {
                        if (defaultEnum == null)
                        {
                            string message = string.Empty;
                            message = "The field value [" + _AdaptedDataTable.Rows[row][columnName]
                            + "] is an unaccepted value.  Check the list of accepted values.";
                            // The constant 1704 equals (16 + 1) × 100 + 4, which is the Domestic
                            // Quarter code. When the agent row's Domestic Quarter is empty, the
                            // message says so instead of calling the value unaccepted.
                            if ((errCode == 1704) && (String.IsNullOrEmpty(_AdaptedDataTable.Rows[0][COL_1023S_DOMESTIC_QUARTER].ToString())))
                            {
                                message = "The field Domestic Quarter cannot be empty.";
                            }
                            _Results.Add(new ValidationResult(errCode,
                                ValidationResultState.ERROR, columnName, row + 2,
                                _AdaptedDataTable.Columns[columnName].Ordinal + 1, message));
                            // The cell is emptied rather than wrapped, so IsFieldInError is false
                            // for it afterwards. Later steps see an empty value, not a marker.
                            _AdaptedDataTable.Rows[row][columnName] = "";
                        }
                        else // Set to the default.
                        {
                            // The default's Name replaces the text and error +5 is recorded. For
                            // example, an unreadable Income Type on a domestic form becomes the
                            // IndependentContractor name with 1805.
                            value =
                                ANameableEnum.ToObject(enumType, defaultEnum.ToString());
                            _Results.Add(new ValidationResult(errCode + 1,
                                ValidationResultState.ERROR, columnName, row + 2,
                                _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                                "The field value [" + _AdaptedDataTable.Rows[row][columnName]
                                + "] is an unaccepted value.  Check the list of accepted values."));
                            _AdaptedDataTable.Rows[row][columnName] = value.Name;
                        }
                    }
                    else
                    {
                        if (alternate)
                        {
                            // Warning +6 names both the typed text and the substituted name.
                            _Results.Add(new ValidationResult(errCode + 2,
                                ValidationResultState.WARNING, columnName, row + 2,
                                _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                                "The field value [" + _AdaptedDataTable.Rows[row][columnName]
                                + "] is not in the list of accepted values, but the value ["
                                + value.Name + "] appears similar and will be used instead.  "
                                + "Please check the list of accepted values."));
                        }
                        // Set to the queried value.
                        AdaptedDataTable.Rows[row][columnName] = value.Name;

                        // State cells hold the entry's Value, while every other enum column holds
                        // the Name. AdaptAddressColumns copies that Value into _State.
                        if (columnName == COL_1023S_STATE) 
                            AdaptedDataTable.Rows[row][columnName] = value.Value;
                    }
                }
            }
        }

        /// <summary>
        /// If the supplied value is empty, sets the value to that supplied in the defaultValue parameter.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="defaultValue">Value to set if the supplied value is empty.</param>
        private void SetDefault(int startingIndex, String columnName, String defaultValue)
        {
            // An empty cell gets warning (column × 100) + 11, for example 1611 for Country.
            // Wrapped cells are left alone.
            int errCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;

            for (int row = startingIndex; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(columnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else if (_AdaptedDataTable.Rows[row][columnName].ToString() == String.Empty)
                {
                    _Results.Add(new ValidationResult(errCode + 1,
                        ValidationResultState.WARNING, columnName, row + 2,
                        _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                        "The field is empty.  Applying the default value [" + defaultValue
                        + "]."));
                    _AdaptedDataTable.Rows[row][columnName] = defaultValue;
                }
            }
        }

        /// <summary>
        /// If the supplied value is empty, sets the value to that supplied in the defaultValue parameter.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="defaultValue">Value to set if the supplied value is empty.</param>
        private void SetDefaultIdType(
            int startingIndex, String columnName, String defaultValue)
        {
            // Same codes as SetDefault, but ID Type is defaulted only when ID Number is empty too.
            // For example, a blank type with number "123456789" is left blank for the enum pass to
            // resolve.
            int errCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;

            for (int row = startingIndex; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(columnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else if (_AdaptedDataTable.Rows[row][columnName].ToString() == String.Empty &&
                    _AdaptedDataTable.Rows[row][COL_1023S_ID_NUMBER].ToString() == String.Empty)
                {
                    _Results.Add(new ValidationResult(errCode + 1,
                        ValidationResultState.WARNING, columnName, row + 2,
                        _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                        "The field is empty.  Applying the default value [" + defaultValue
                        + "]."));
                    _AdaptedDataTable.Rows[row][columnName] = defaultValue;
                }
            }
        }

        /// <summary>
        /// Checks that the column has a value for a required field, marks the
        /// value as in error and notes the appropriate error code if the value
        /// is empty.
        /// </summary>
        /// <param name="columnName">Column name in the csv file.</param>
        /// <param name="isWithholdAgent">Denotes that the validation should only happen on the WithHold Agent Row.</param>
        private void CheckRequiredValue(String columnName, Boolean isWithholdAgent)
        {
            // An empty required value gets (column × 100) + 12 and becomes "<>". IsFieldInError
            // then treats that cell as already flagged.
            int errCode = ((_AdaptedDataTable.Columns[columnName].Ordinal + 1) * 100) + 10;

            if (isWithholdAgent)
            {
                // For a single pass, we are dealing with the withhold agent row
                int row = 0;
                // The agent-row path does not consult IsFieldInError. It runs before any format
                // pass, so no markers exist yet.
                if (_AdaptedDataTable.Rows[row][columnName].ToString() == String.Empty)
                {
                    _Results.Add(new ValidationResult(errCode + 2, ValidationResultState.ERROR,
                        columnName, row + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                        "The required field is empty."));
                    _AdaptedDataTable.Rows[row][columnName] = "<>";
                }
            }
            else
            {
                // Perform this check on all B forms to ensure a value for each.
                for (int row = 1; row < _AdaptedDataTable.Rows.Count; row++)
                {
                    // On payee rows, cells that are already wrapped are left as they are.
                    if (IsFieldInError(columnName, row))
                    {
                        // Do nothing, skip to next row.
                    }
                    else if (_AdaptedDataTable.Rows[row][columnName].ToString() == String.Empty)
                    {
                        _Results.Add(new ValidationResult(errCode + 2, ValidationResultState.ERROR,
                            columnName, row + 2, _AdaptedDataTable.Columns[columnName].Ordinal + 1,
                            "The required field is empty."));
                        _AdaptedDataTable.Rows[row][columnName] = "<>";
                    }
                }
            }
        }

        /// <summary>
        /// Sets the adapter column value to the value in the CSV column.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="sourceColumnName">Column name in the csv file.</param>
        /// <param name="targetColumnName">Column name in the adapted DataTable.</param>
        private void AdaptColumn(int startingIndex, String sourceColumnName, 
            String targetColumnName)
        {
            // Rows that are in error leave the target cell empty rather than copying a marker.
            for (int row = startingIndex; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(sourceColumnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else _AdaptedDataTable.Rows[row][targetColumnName] =
                    _AdaptedDataTable.Rows[row][sourceColumnName];
            }
        }

        /// <summary>
        /// Copies the adapted value in the csv column to the adapter column if not in error.
        /// Change the source value as needed to conform to a currency data type.
        /// </summary>
        /// <param name="startingIndex">Zero basis index of where to start validation in the csv file.</param>
        /// <param name="sourceColumnName">Column name in the csv file.</param>
        /// <param name="targetColumnName">Column name in the adapted DataTable.</param>
        private void AdaptCurrencyColumn(int startingIndex, String sourceColumnName,
           String targetColumnName)
        {
            // For example, "$1,200.50" stores 1200.50, an empty cell stores 0, and a wrapped cell
            // leaves the target empty.
            for (int row = startingIndex; row < _AdaptedDataTable.Rows.Count; row++)
            {
                if (IsFieldInError(sourceColumnName, row))
                {
                    // Do nothing, skip to next row.
                }
                else if (_AdaptedDataTable.Rows[row][sourceColumnName].ToString() == String.Empty)
                    _AdaptedDataTable.Rows[row][targetColumnName] = (decimal)0.00;
                else _AdaptedDataTable.Rows[row][targetColumnName] =
                        ParseCurrency(_AdaptedDataTable.Rows[row][sourceColumnName].ToString());
            }
        }

        /// <summary>
        /// Replaces German language umlauts for section 5135.51.
        /// </summary>
        /// <param name="s">The string to conform</param>
        private static string ReplaceGermanUmlauts(string s, int maxLength)
        {
            s = s.Replace("Ä", "AE"); // section 5135.51 #11, page 58 (Rev 12/2020).
            s = s.Replace("ä", "ae"); // section 5135.51 #11, page 58 (Rev 12/2020).
            s = s.Replace("ß", "ss"); // section 5135.51 #11, page 58 (Rev 12/2020).
            s = s.Replace("Ö", "OE"); // section 5135.51 #11, page 58 (Rev 12/2020).
            s = s.Replace("ö", "oe"); // section 5135.51 #11, page 58 (Rev 12/2020).
            s = s.Replace("Ü", "UE"); // section 5135.51 #11, page 58 (Rev 12/2020).
            s = s.Replace("ü", "ue"); // section 5135.51 #11, page 58 (Rev 12/2020).

            // Expansion adds one character per umlaut or ß, so a value that passed its length
            // check can exceed the limit again. For example, "Straße" (6 characters) becomes
            // "Strasse" (7), and with a maxLength of 6 it is cut to "Strass".
            if (s.Length > maxLength) s = s.Substring(0, maxLength);

            return s;
        }
        
        /// <summary>
        /// Checks to see if a field is already marked by the adaptor as in error by checking
        /// for the presence of "<" and ">" characters.
        /// </summary>
        /// <param name="columnName">The name of the column to check.</param>
        /// <param name="row">The row to check.</param>
        /// <returns></returns>
        private bool IsFieldInError(String columnName, int row)
        {
            Boolean isInError = false;
            // Any text that starts with "<" and ends with ">" counts as flagged, including "<>"
            // from CheckRequiredValue and "<12a>" from a format failure.
            Regex regex = new Regex("^<.*>$");

            if (regex.IsMatch(_AdaptedDataTable.Rows[row][columnName].ToString()))
                isInError = true;

            return isInError;

        }

        /// <summary>
        /// Retrieves the DataTable as it originally existed before adaptation.
        /// </summary>
        public DataTable OriginalDataTable
        {
            get { return _OriginalDataTable; }
        }

        /// <summary>
        /// Retrieves the DataTable with the processed/adapted changes that were made.
        /// </summary>
        public DataTable AdaptedDataTable
        {
            get { return _AdaptedDataTable; }
        }

        /// <summary>
        /// Retrieve the ValidationResult that matches the supplied parameters.
        /// </summary>
        /// <param name="row">The row where the result occurred.</param>
        /// <param name="column">The column where the result occurred.</param>
        /// <param name="code">The code for the result.</param>
        /// <param name="state">The state for the result.</param>
        /// <returns>The ValidationResult object that matches the parameters supplied, otherwise null.</returns>
        public ValidationResult Result(int row, int column, int code, ValidationResultState state)
        {
            // Searches by file line (row index + 2), 1-based column, code and state, and returns
            // the first match or null.
            ValidationResult result = null;

            foreach (ValidationResult vr in _Results)
            {
                if (vr.Row == row && vr.Column == column && vr.Code == code && vr.State == state)
                {
                    result = vr;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieve the ValidationResult that matches the supplied parameters.
        /// </summary>
        /// <param name="row">The row where the result occurred.</param>
        /// <param name="column">The column where the result occurred.</param>
        /// <param name="code">The code for the result.</param>
        /// <returns>The ValidationResult object that matches the parameters supplied, otherwise null.</returns>
        public ValidationResult Result(int row, int column, int code)
        {
            // Same lookup without the state, so an error and a warning with equal code, line and
            // column cannot be told apart.
            ValidationResult result = null;

            foreach (ValidationResult vr in _Results)
            {
                if (vr.Row == row && vr.Column == column && vr.Code == code)
                {
                    result = vr;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the result for the row and column specified.
        /// </summary>
        /// <param name="row">The row of the result to clear.</param>
        /// <param name="column">The column of the result to clear.</param>
        /// <returns>Number of results removed.</returns>
        private int ClearResults(int row, int column)
        {
            // Matches are gathered first and removed afterwards, because removing from the list
            // while a foreach is enumerating it throws InvalidOperationException. The returned
            // count equals the number of results removed.
            int results = 0;
            List<ValidationResult> toRemove = new List<ValidationResult>();

            foreach (ValidationResult vr in _Results)
            {
                if (vr.Row == row && vr.Column == column)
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
        /// Clears the result matching the criteria specified.
        /// </summary>
        /// <param name="row">The row of the result to clear.</param>
        /// <param name="column">The column of the result to clear.</param>
        /// <param name="code">The code of the result to clear.</param>
        /// <returns>Number of results removed.</returns>
        private int ClearResults(int row, int column, int code)
        {
            // Narrows removal to one code. AdaptIdColumns uses it to drop warning 411, and
            // AdaptAddressColumns uses it to drop 1611.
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
        /// Retrieves all results from the adaptor processing.
        /// </summary>
        public List<ValidationResult> Results
        {
            get { return _Results; }
        }

        /// <summary>
        /// Sorts the adaptor results.
        /// </summary>
        private void SortResults()
        {
            // The order is whatever ValidationResult.CompareByRowColumn defines. The sort happens
            // in place on the shared list.
            _Results.Sort(ValidationResult.CompareByRowColumn);
        }

        /// <summary>
        /// Parses a string that is in currency format to a decimal value,
        /// so that it can be used as currency reliably.
        /// </summary>
        /// <param name="s">The currency string to parse.</param>
        /// <returns>Decimal representation of the currency string.</returns>
        internal static decimal ParseCurrency(String s)
        {
            // Removes only a leading $ and every comma, then parses the rest. For example,
            // "$1,234.50" gives 1234.50. Callers pass only empty text or values that matched an
            // amount pattern, so decimal.Parse receives digits with an optional decimal point.
            decimal result;
            if (s == String.Empty) result = (decimal)0.00;
            else result = decimal.Parse(
                Regex.Replace(Regex.Replace(s, @"^\$", String.Empty), @",", String.Empty));

            return result;
        }

        /// <summary>
        /// Truncates a string to a maximum length but only after the word
        /// that was broken by the maximum length, unless a space exactly ended
        /// at the maximum length.
        /// </summary>
        /// <param name="s">The string to truncate.</param>
        /// <param name="maxLength">The max length of the string.</param>
        /// <returns>The truncated string.</returns>
        private static string TruncateStringOnSpace(string s, int maxLength)
        {
            // For example, with a limit of 10, "123 Main Street Apt" has 't' at index 10. The text
            // is cut to "123 Main S" and then back to the last space, giving "123 Main". Had index
            // 10 been a space, the cut would stop at exactly 10.
            bool endedOnSpace = false;

            if (s.Length > maxLength)
            {
                if (s[maxLength] == ' ')
                {
                    endedOnSpace = true;
                }
            }
            
            // Substring(0, maxLength) needs s to be at least maxLength long. The one caller
            // invokes this only for longer strings.
            string result = s.Substring(0, maxLength);

            if (!endedOnSpace)
            {
                int lastSpace = result.LastIndexOf(' ');
                // A space at index 0, or no space at all, means no word boundary is usable, so the
                // hard cut stands.
                if (lastSpace > 0) result = result.Substring(0, lastSpace);
            }

            return result;
        }

        /// <summary>
        /// Determines if the data in a DataTable row infers an Individual taxpayer
        /// by checking for the presence of any name data in the name components.
        /// </summary>
        /// <param name="dataRow">The DataRow to check.</param>
        /// <returns>True if name data is inferred, false otherwise.</returns>
        private static Boolean IsIndividualInferred(DataRow dataRow)
        {
            // Any of last name, first name or middle initial is enough to infer an individual.
            return ((dataRow[COL_1023S_LAST_NAME].ToString() != String.Empty) ||
                (dataRow[COL_1023S_FIRST_NAME].ToString() != String.Empty) ||
                dataRow[COL_1023S_MIDDLE_INITIAL].ToString() != String.Empty);
        }

        /// <summary>
        /// Determines if the data in a DataTable row infers an "other" taxpayer
        /// by checking for the presence of any data in the Other Name components.
        /// </summary>
        /// <param name="dataRow">The DataRow to check.</param>
        /// <returns>True if 'other' data is inferred, false otherwise.</returns>
        private static Boolean IsOtherInferred(DataRow dataRow)
        {
            // Either Other Name line alone marks the row as an Other entity.
            return (dataRow[COL_1023S_OTHER_NAME_LINE1].ToString() != String.Empty ||
                dataRow[COL_1023S_OTHER_NAME_LINE2].ToString() != String.Empty);
        }

        /// <summary>
        /// Determines if the string supplied indicates that a trust is inferred
        /// by checking for the presence of words that are used in the legal name of
        /// a trust.
        /// </summary>
        /// <param name="s">The string to check.</param>
        /// <returns>True if trust is inferred, false otherwise.</returns>
        private static Boolean IsTrustInferred(String s)
        {
            // Matches the whole words TRUST, TRUSTEE, TR and TTEE, case-sensitively. For example,
            // "SMITH FAMILY TRUST" matches and "TRUSTWORTHY LLC" does not.
            Regex trustMatch =
                new Regex(@"(\bTRUST\b|\bTRUSTEE\b|\bTR\b|\bTTEE\b)");
            return (trustMatch.IsMatch(s));
        }

        /// <summary>
        /// Checks to see if the supplie string, assumed to be a date, is a valid date.
        /// </summary>
        /// <param name="dateToCheck">The supplied string to check.</param>
        /// <returns>True if a valid date, false otherwise.</returns>
        private static bool DateIsValid(string dateToCheck)
        {
            int day, month, year;

            bool validDate = true;

            // These parses sit outside the try. The caller passes only text that matched the m/d/y
            // pattern, so the three parts are digits. For a two-digit year, the test uses the
            // number as written: "2/29/24" is checked against year 24.
            month = Int32.Parse(dateToCheck.Split('/')[0]);
            day = Int32.Parse(dateToCheck.Split('/')[1]);
            year = Int32.Parse(dateToCheck.Split('/')[2]);

            try
            {
                // Only the constructor matters here. It throws ArgumentOutOfRangeException for an
                // impossible month or day, such as "2/30/2024", and the catch turns that into
                // false.
                DateTime newDate = new DateTime(year, month, day);
            }
            catch (Exception)
            {
                validDate = false;
            }
            
            return validDate;
        }
    }
}
