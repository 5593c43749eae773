/*
 * Validates an uploaded withholding table and rewrites it in place into the layout the form
 * importer reads, collecting every problem as a ValidationResult. Adapt runs several gating checks
 * one after another, and each failure stops the run with at most one file-level error. It then
 * takes the tax year from row 1 and chooses one of two layouts. Each layout runs the same order of
 * steps: required values, then defaults, then format checks, then copies into adapter columns, and
 * finally removal and renaming of the source columns. Every helper reads and changes the shared
 * _AdaptedDataTable and _Results, so the order of the calls matters.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    /// <summary>
    /// Adapts the Excel data of keyed 1023R forms to be imported by the 593B Parser
    /// </summary>
    public partial class Adaptor1023R : IAdaptor
    {
        /// <summary>
        /// Returns the outcome built from _Results and the reshaped table; problems found in the
        /// data become results rather than exceptions, except where a tax year or closing date
        /// cannot be converted to a number.
        /// </summary>
        public AdaptorResult Adapt(DataTable dataTable)
        {
            // The working table is the caller's own DataTable object, not a copy, so every
            // default, renamed column and removed column done below is visible to the caller
            // afterwards.
            _AdaptedDataTable = dataTable;
            // A new result list on every call keeps errors from an earlier call on the same
            // adaptor out of this run.
            _Results = new List<ValidationResult>();
            // A null table skips everything and yields only the "no data" error further down.
            if (_AdaptedDataTable != null)
            {
                // The untouched snapshot is taken before the rename and before any column is
                // added, defaulted or removed, so it keeps the table exactly as it was uploaded.
                _OriginalDataTable = dataTable.Copy();
                // The importer looks the adapted table up by this name, so it is set before any
                // other step changes the table.
                _AdaptedDataTable.TableName = "SwiftCaForm593";
                // Each nested gate must pass before the next one runs; when one fails, the rest of
                // the method is skipped.
                if (IsValidColumns())
                {
                    // When this check fails, the "not enough data" error is reported with the same
                    // text that the later check at the same level uses.
                    if (CsvFileContainsBs())
                    {
                        // When this column check fails, no error is added at this level.
                        if (CsvFileHasValidColumns())
                        {
                            // The same check as above is run again once the columns have been
                            // validated, and its failure branch reports the "not enough data"
                            // error.
                            if (CsvFileContainsBs())
                            {
                                // Row 0 is checked on its own here, before any row-wide field
                                // checks run.
                                if (CheckWithholdingAgentRow())
                                {
                                    // Tax-year selection below only runs once the balance-due
                                    // check has passed.
                                    if (CheckBalanceDueSpecification())
                                    {
                                        // The tax year comes from row 1 alone, so a file whose
                                        // first withholding row has a year picks the layout for
                                        // every row. An empty cell becomes 0; text that is not a
                                        // number makes Convert throw a FormatException.
                                        int currentTaxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR].ToString()) ? 0 : _AdaptedDataTable.Rows[1][COL_1023R_TAX_YEAR]);

                                        // A blank tax year falls back to the year of the closing
                                        // date.
                                        if (currentTaxYear == 0)
                                        {
                                            // The year is the third part of a slash-separated
                                            // date: "6/15/2021" splits into "6", "15" and "2021",
                                            // giving 2021. A date with fewer than two slashes
                                            // makes the index throw, and an empty date leaves the
                                            // year at 0.
                                            currentTaxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split('/')[2]));
                                        }

                                        // The older layout is used for any year before 2020, and
                                        // also for any later year whose column count is not
                                        // MAX_SWIFT593COM_COLUMNS. For example, 2021 with fewer
                                        // columns still takes this path. A year of 0 always lands
                                        // here.
                                        if (currentTaxYear < 2020 || (currentTaxYear >= 2020 && _AdaptedDataTable.Columns.Count != MAX_SWIFT593COM_COLUMNS))
                                        {
                                            //Swift 593C
                                            AddAdapterColumns();
                                            // Required-value checks run before the defaults below,
                                            // so a blank cell is reported as missing before
                                            // anything fills it.
                                            CheckRequiredIdType();
                                            CheckRequiredValue(COL_1023R_ID_NUMBER, true);
                                            CheckRequiredValue(COL_1023R_ADDRESS_LINE1, true);
                                            CheckRequiredValue(COL_1023R_CITY, true);
                                            CheckRequiredValue(COL_1023R_ESCROW_EXCHANGE_NUMBER, false);
                                            CheckRequiredValue(COL_1023R_CLOSING_DATE, false);
                                            CheckRequiredValue(COL_1023R_AMOUNT_WITHHELD, false);
                                            // Blank ID types become the "None" name from IdType
                                            // before the type checks further down, so a filled-in
                                            // default is not flagged as unknown.
                                            SetDefaultIdType(0, COL_1023R_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            SetDefault(1, COL_1023R_SPOUSE_RDP_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            // Country defaults to "USA" before the 22-character
                                            // country check, so blank countries always pass that
                                            // check.
                                            SetDefault(1, COL_1023R_COUNTRY, "USA");
                                            SetDefault(1, COL_1023R_TRANSACTION_TYPE, new PaymentType(PaymentType.Values.Sale).Name);
                                            SetDefault(1, COL_1023R_WITHHOLDING_CALCULATION, new WithholdingRate(WithholdingRate.Values.TotalSalesPrice).Name);
                                            // The seller number must be at most 5 characters and
                                            // digits only; the pattern also accepts an empty
                                            // value.
                                            CheckFieldSpecification(1, COL_1023R_SELLER_NUMBER, 5, new Regex("^[0-9]*$"));
                                            // The tax year must be either empty or exactly four
                                            // digits, so "2021" passes and "21" fails.
                                            CheckFieldSpecification(1, COL_1023R_TAX_YEAR, new Regex("^(|[0-9]{4})$"));
                                            // The ID number must be 0 to 9 digits. default(int?)
                                            // passes no length limit, so the digit count in the
                                            // pattern is the only bound.
                                            CheckFieldSpecification(0, COL_1023R_ID_NUMBER, default(int?), new Regex("^[0-9]{0,9}$"));
                                            CheckFieldSpecification(0, COL_1023R_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            // The format check on the line above runs first, so
                                            // this matching against IdType only sees values made
                                            // of letters and spaces. The 0.85f and 3 are passed
                                            // through unchanged.
                                            CheckFieldSpecification(0, COL_1023R_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            CheckFieldSpecification(0, COL_1023R_FIRST_NAME, 11, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_MIDDLE_INITIAL, 1, new Regex("^[A-Za-z]*$"));
                                            CheckFieldSpecification(0, COL_1023R_LAST_NAME, 17, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_OTHER_NAME_LINE1, 35, new Regex("^[A-Za-z0-9 \\-\\.,&]*$"));
                                            CheckFieldSpecification(0, COL_1023R_OTHER_NAME_LINE2, 35, new Regex("^[A-Za-z0-9 \\-\\.,&]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_ID_NUMBER, default(int?), new Regex("^[0-9]{0,9}$"));
                                            CheckFieldSpecification(0, COL_1023R_SPOUSE_RDP_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_FIRST_NAME, 11, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL, 1, new Regex("^[A-Za-z]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_LAST_NAME, 17, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_ADDRESS_LINE1, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(0, COL_1023R_ADDRESS_LINE2, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(0, COL_1023R_CITY, 17, new Regex("^[A-Za-z0-9 \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_STATE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(0, COL_1023R_STATE, typeof(AccountUsState));
                                            CheckFieldSpecification(0, COL_1023R_ZIP5, new Regex("^[0-9]{0,5}$"));
                                            CheckFieldSpecification(0, COL_1023R_ZIP4, new Regex("^[0-9]{0,4}$"));
                                            CheckFieldSpecification(0, COL_1023R_COUNTRY, 22, new Regex("^[A-Za-z0-9 ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_PARCEL_NUMBER, 12, new Regex("^[A-Za-z0-9 -]*$"));
                                            CheckFieldSpecification(0, COL_1023R_PARCEL_COUNTY, new Regex("^[A-Za-z ]*$"));
                                            // County names are matched against CaCounty with null
                                            // in place of a fallback value, unlike the ID and
                                            // payment types, which pass one.
                                            CheckFieldSpecification(1, COL_1023R_PARCEL_COUNTY, typeof(CaCounty), null, 0.9f);
                                            CheckFieldSpecification(1, COL_1023R_PROPERTY_CITY, 17, new Regex("^[A-Za-z0-9 \\-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_PROPERTY_ADDRESS, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(1, COL_1023R_ESCROW_EXCHANGE_NUMBER, 17, new Regex("^[A-Za-z0-9 ]*$"));
                                            // A closing date must be written as one or two digits,
                                            // a slash, one or two digits, a slash and four digits,
                                            // such as "6/15/2021". Any other form would also have
                                            // broken the year split above, had the tax year been
                                            // blank.
                                            CheckFieldSpecification(1, COL_1023R_CLOSING_DATE, new Regex("^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$"));
                                            CheckFieldSpecification(0, COL_1023R_TRANSACTION_TYPE, new Regex("^[A-Za-z ]*$"));
                                            // Blank transaction types were already set to Sale
                                            // above, so this matching only sees values the user
                                            // typed or the default.
                                            CheckFieldSpecification(1, COL_1023R_TRANSACTION_TYPE, typeof(PaymentType), PaymentType.Values.Sale, 0.7f);
                                            // The withholding calculation column gets its own
                                            // check before the matching against WithholdingRate on
                                            // the next line.
                                            CheckWithholdingCalculationSpecification();
                                            CheckFieldSpecification(1, COL_1023R_WITHHOLDING_CALCULATION, typeof(WithholdingRate), WithholdingRate.Values.TotalSalesPrice, 1f);
                                            // Two patterns are given: "1234.5" matches the first,
                                            // with a decimal part of one or two digits, and "1234"
                                            // matches the second, with 1 to 10 whole digits. Both
                                            // patterns allow an empty cell.
                                            CheckFieldSpecification(1, COL_1023R_AMOUNT_WITHHELD, new Regex("^(|[0-9]{0,10}\\.[0-9]{1,2})$"), new Regex("^(|[0-9]{1,10})$"));
                                            // From here the checked source columns are copied into
                                            // the adapter columns added at the start of this
                                            // branch; each copy needs its target column to exist
                                            // already.
                                            AdaptIdColumns();
                                            AdaptNameColumns();
                                            AdaptTaxYearColumn();
                                            AdaptSpouseRdpIdColumns();
                                            AdaptSpouseRdpNameColumns();
                                            AdaptAddressColumns();
                                            AdaptParcelAndPropertyColumns();
                                            AdaptColumn(1, COL_1023R_ESCROW_EXCHANGE_NUMBER, COL_ADPTR_ESCROW_EXCHANGE_NUMBER);
                                            AdaptAmountWithheldColumn();
                                            AdaptColumn(1, COL_1023R_TRANSACTION_TYPE, COL_ADPTR_TRANSACTION_TYPE);
                                            AdaptClosingDateColumn();
                                            AdaptColumn(1, COL_1023R_WITHHOLDING_CALCULATION, COL_ADPTR_WITHHOLDING_CALCULATION);
                                            // The single-tax-year check runs after the copying, so
                                            // it looks at the adapted tax year values.
                                            CheckFormSingleTaxYear();
                                            DeleteOtherNameSpouses();
                                            // Source columns are dropped only after every copy
                                            // above has read them.
                                            Remove1023RColumns();
                                            // Renaming comes last so the adapter columns take the
                                            // names the importer expects only once the old columns
                                            // are gone.
                                            RenameAdapterColumns();
                                        }
                                        else
                                        {
                                            //Swift 593COM

                                            AddAdapterColumns593COM();
                                            // This layout repeats the identity and address checks
                                            // of the older layout and adds phone, entity type,
                                            // exemption, price and ownership requirements.
                                            CheckRequiredIdType();
                                            CheckRequiredValue(COL_1023R_ID_NUMBER, true);
                                            CheckRequiredValue(COL_1023R_ADDRESS_LINE1, true);
                                            CheckRequiredValue(COL_1023R_CITY, true);
                                            // Entity type, exemption status, exemption type and
                                            // trust type use the conditional form of the required
                                            // check, while phone, price and ownership use the
                                            // plain form.
                                            CheckRequiredValueConditional(COL_1023R_REMITTER_ENTITY_TYPE, true);
                                            CheckRequiredValue(COL_1023R_PHONE_NUMBER, true);
                                            CheckRequiredValueConditional(COL_1023R_EXEMPTION_STATUS, false);
                                            CheckRequiredValueConditional(COL_1023R_EXEMPTION_TYPE, false);
                                            CheckRequiredValue(COL_1023R_TOTAL_SALES_PRICE, false);
                                            CheckRequiredValue(COL_1023R_OWNERSHIP_PERCENTAGE, false);
                                            // Escrow number, closing date, transaction type and
                                            // withholding calculation are required here only
                                            // when the transfer is not exempt, where the older
                                            // layout uses CheckRequiredValue with false.
                                            CheckRequiredValueNotExempt(COL_1023R_ESCROW_EXCHANGE_NUMBER);
                                            CheckRequiredValueNotExempt(COL_1023R_CLOSING_DATE);
                                            CheckRequiredValueNotExempt(COL_1023R_TRANSACTION_TYPE);
                                            CheckRequiredValueNotExempt(COL_1023R_WITHHOLDING_CALCULATION);
                                            // Buyer name, buyer address, note, installment,
                                            // interest and repayment columns go through the
                                            // installment form of the required check.
                                            CheckRequiredValueInstallment(COL_1023R_BUYER_BUSINESS_NAME);
                                            CheckRequiredValueInstallment(COL_1023R_BUYER_FIRST_NAME);
                                            CheckRequiredValueInstallment(COL_1023R_BUYER_LAST_NAME);
                                            CheckRequiredValueInstallment(COL_1023R_BUYER_ADDRESS);
                                            CheckRequiredValueInstallment(COL_1023R_BUYER_CITY);
                                            CheckRequiredValueInstallment(COL_1023R_BUYER_STATE);
                                            CheckRequiredValueInstallment(COL_1023R_PROMISSORY_NOTE_AMT);
                                            CheckRequiredValueInstallment(COL_1023R_INSTALLMENT_AMT);
                                            CheckRequiredValueInstallment(COL_1023R_INTEREST_RATE);
                                            CheckRequiredValueInstallment(COL_1023R_REPAYMENT_PERIOD);
                                            CheckRequiredValueConditional(COL_1023R_SELLER_TRUST_TYPE, false);
                                            // Defaults are set after all the required checks, so
                                            // missing values have already been reported before
                                            // they are filled.
                                            SetDefaultIdType(0, COL_1023R_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            SetDefault(1, COL_1023R_SPOUSE_RDP_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            SetDefault(1, COL_1023R_COUNTRY, "USA");
                                            // SetDefaultNotExempt sets the transaction type and
                                            // calculation defaults here, in place of SetDefault,
                                            // matching the different required check used for those
                                            // columns above.
                                            SetDefaultNotExempt(1, COL_1023R_TRANSACTION_TYPE, new PaymentType(PaymentType.Values.Sale).Name);
                                            SetDefaultNotExempt(1, COL_1023R_WITHHOLDING_CALCULATION, new WithholdingRate(WithholdingRate.Values.TotalSalesPrice).Name);
                                            // Phone numbers may hold up to 19 characters of
                                            // digits, parentheses, dots and hyphens, such as
                                            // "(555) 123-4567" without the space. The seller phone
                                            // passes 0 and the buyer phone passes 1.
                                            CheckPhoneFieldSpecification(0, COL_1023R_PHONE_NUMBER, 19, new Regex("^[0-9().-]*$"));
                                            CheckPhoneFieldSpecification(1, COL_1023R_BUYER_PHONE, 19, new Regex("^[0-9().-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SELLER_NUMBER, 5, new Regex("^[0-9]*$"));
                                            CheckFieldSpecification(1, COL_1023R_TAX_YEAR, new Regex("^(|[0-9]{4})$"));
                                            // The seller ID number allows up to 12 digits in this
                                            // layout, against 9 in the older one; the spouse and
                                            // buyer person IDs below keep the limit of 9.
                                            CheckFieldSpecification(0, COL_1023R_ID_NUMBER, default(int?), new Regex("^[0-9]{0,12}$"));
                                            CheckFieldSpecification(0, COL_1023R_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(0, COL_1023R_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            CheckFieldSpecification(0, COL_1023R_FIRST_NAME, 11, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_MIDDLE_INITIAL, 1, new Regex("^[A-Za-z]*$"));
                                            CheckFieldSpecification(0, COL_1023R_LAST_NAME, 17, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_OTHER_NAME_LINE1, 35, new Regex("^[A-Za-z0-9 \\-\\.,&]*$"));
                                            CheckFieldSpecification(0, COL_1023R_OTHER_NAME_LINE2, 35, new Regex("^[A-Za-z0-9 \\-\\.,&]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_ID_NUMBER, default(int?), new Regex("^[0-9]{0,9}$"));
                                            CheckFieldSpecification(0, COL_1023R_SPOUSE_RDP_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_FIRST_NAME, 11, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_MIDDLE_INITIAL, 1, new Regex("^[A-Za-z]*$"));
                                            CheckFieldSpecification(1, COL_1023R_SPOUSE_RDP_LAST_NAME, 17, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_ADDRESS_LINE1, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(0, COL_1023R_ADDRESS_LINE2, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(0, COL_1023R_CITY, 17, new Regex("^[A-Za-z0-9 \\-]*$"));
                                            CheckFieldSpecification(0, COL_1023R_STATE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(0, COL_1023R_STATE, typeof(AccountUsState));
                                            CheckFieldSpecification(0, COL_1023R_ZIP5, new Regex("^[0-9]{0,5}$"));
                                            CheckFieldSpecification(0, COL_1023R_ZIP4, new Regex("^[0-9]{0,4}$"));
                                            CheckFieldSpecification(0, COL_1023R_COUNTRY, 22, new Regex("^[A-Za-z0-9 ]*$"));
                                            // The property address may be 45 characters here,
                                            // against 30 in the older layout; no parcel number,
                                            // county or property city is checked in this branch.
                                            CheckFieldSpecification(1, COL_1023R_PROPERTY_ADDRESS, 45, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(1, COL_1023R_ESCROW_EXCHANGE_NUMBER, 17, new Regex("^[A-Za-z0-9 ]*$"));
                                            // The extra "^$" pattern lets an empty closing date
                                            // pass the format check; whether it is missing is left
                                            // to CheckRequiredValueNotExempt above.
                                            CheckFieldSpecification(1, COL_1023R_CLOSING_DATE, new Regex("^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$"), new Regex("^$"));
                                            // An empty transaction type is accepted by the added
                                            // "^$" pattern, and the matching on the next line then
                                            // checks the value against PaymentType.
                                            CheckFieldSpecification(0, COL_1023R_TRANSACTION_TYPE, new Regex("^[A-Za-z ]*$"), new Regex("^$"));
                                            CheckFieldSpecification(1, COL_1023R_TRANSACTION_TYPE, typeof(PaymentType), PaymentType.Values.Sale, 0.7f);
                                            // Money fields allow an optional minus sign, up to 9
                                            // whole digits and one or two decimal places within 12
                                            // characters. For example, "-1500.25" passes, and
                                            // "1500" passes through the second pattern.
                                            CheckAmountFieldSpecification(1, COL_1023R_TOTAL_SALES_PRICE, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            // Ownership percentage allows at most 3 whole digits
                                            // within 6 characters, so "100" and "50.5" pass and
                                            // "1000" fails.
                                            CheckAmountFieldSpecification(1, COL_1023R_OWNERSHIP_PERCENTAGE, 6, new Regex("^(|-?[0-9]{0,3}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,3})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_SELLING_EXPENSES, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_PAID_POINTS, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_DEPRECIATION, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_DECREASE_TO_BASIS, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_PURCHASE_PRICE, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_COST_ADDITIONS_IMPROVE, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_OTHER_INCREASES_TO_BASIS, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_PASSIVE_ACTIVITY_LOSSES, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_PROMISSORY_NOTE_AMT, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            CheckAmountFieldSpecification(1, COL_1023R_INSTALLMENT_AMT, 12, new Regex("^(|-?[0-9]{0,9}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,9})$"));
                                            // Interest rate allows at most 2 whole digits, so
                                            // "7.25" passes and "100" fails.
                                            CheckAmountFieldSpecification(1, COL_1023R_INTEREST_RATE, 6, new Regex("^(|-?[0-9]{0,2}\\.[0-9]{1,2})$"), new Regex("^(|-?[0-9]{0,2})$"));
                                            // Repayment period is whole numbers only; both
                                            // patterns are the same, so a decimal such as "12.5"
                                            // always fails.
                                            CheckAmountFieldSpecification(1, COL_1023R_REPAYMENT_PERIOD, 3, new Regex("^(|-?[0-9]{0,3})$"), new Regex("^(|-?[0-9]{0,3})$"));
                                            // Buyer country defaults to "USA" before its
                                            // 22-character check further down.
                                            SetDefault(1, COL_1023R_BUYER_COUNTRY, "USA");
                                            CheckFieldSpecification(1, COL_1023R_BUYER_BUSINESS_NAME, 70, new Regex("^[A-Za-z0-9 \\-\\.,&]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_FIRST_NAME, 11, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_MI, 1, new Regex("^[A-Za-z]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_LAST_NAME, 17, new Regex("^[A-Za-z \\-]*$"));
                                            // Each buyer ID type is defaulted to "None" right
                                            // before its own letters-only and IdType checks, the
                                            // same order used for the seller.
                                            SetDefault(1, COL_1023R_BUYER_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            CheckFieldSpecification(1, COL_1023R_BUYER_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            // Buyer person and buyer spouse IDs allow up to 9
                                            // digits, and the buyer business ID allows up to 12.
                                            CheckFieldSpecification(1, COL_1023R_BUYER_ID_NUMBER, default(int?), new Regex("^[0-9]{0,9}$"));
                                            SetDefault(1, COL_1023R_BUYER_BUS_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            CheckFieldSpecification(1, COL_1023R_BUYER_BUS_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_BUS_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            CheckFieldSpecification(1, COL_1023R_BUYER_BUS_ID_NUMBER, default(int?), new Regex("^[0-9]{0,12}$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_ADDRESS, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_ADDRESS2, 30, new Regex("^[0-9A-Za-z #/\\-,`'\\.]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_CITY, 17, new Regex("^[A-Za-z0-9 \\-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_STATE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_STATE, typeof(AccountUsState));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_ZIP, new Regex("^[0-9]{0,5}$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_COUNTRY, 22, new Regex("^[A-Za-z0-9 ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_SPOUSE_FIRST_NAME, 11, new Regex("^[A-Za-z \\-]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_SPOUSE_MI, 1, new Regex("^[A-Za-z]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_SPOUSE_LAST_NAME, 17, new Regex("^[A-Za-z \\-]*$"));
                                            SetDefault(1, COL_1023R_BUYER_SPOUSE_ID_TYPE, new IdType(IdType.Values.None).Name);
                                            CheckFieldSpecification(1, COL_1023R_BUYER_SPOUSE_ID_TYPE, new Regex("^[A-Za-z ]*$"));
                                            CheckFieldSpecification(1, COL_1023R_BUYER_SPOUSE_ID_TYPE, typeof(IdType), IdType.Values.Unknown, 0.85f, 3);
                                            CheckFieldSpecification(1, COL_1023R_BUYER_SPOUSE_ID_NUMBER, default(int?), new Regex("^[0-9]{0,9}$"));
                                            // These withholding checks run after all the buyer
                                            // checks and before any copying into adapter columns.
                                            CheckWithholdingCalculationSpecification();
                                            CheckFieldSpecification(1, COL_1023R_WITHHOLDING_CALCULATION, typeof(WithholdingRate), WithholdingRate.Values.TotalSalesPrice, 1f);
                                            // Uses the same two amount patterns as the older
                                            // layout: a decimal part of one or two digits, or up
                                            // to 10 whole digits, with empty allowed.
                                            CheckFieldSpecification(1, COL_1023R_AMOUNT_WITHHELD, new Regex("^(|[0-9]{0,10}\\.[0-9]{1,2})$"), new Regex("^(|[0-9]{1,10})$"));

                                            // Only 2020 or later reaches this branch. From 2022
                                            // onward the amount that should have been withheld is
                                            // validated, and for 2020 and 2021 it is adapted using
                                            // the year.
                                            if (currentTaxYear >= 2022)
                                            {
                                                CheckAmtShouldveBeenWHSpecification();
                                            }
                                            else
                                            {
                                                // The year is passed in because this step depends on
                                                // which of the earlier years the form belongs to.
                                                AdaptAmtShouldveBeenWithheldColumn(currentTaxYear);
                                            }
                                            // Copying into adapter columns starts only after every
                                            // check in this branch has run against the source
                                            // values.
                                            AdaptIdColumns();
                                            AdaptNameColumns();
                                            AdaptTaxYearColumn();
                                            AdaptSpouseRdpIdColumns();
                                            AdaptSpouseRdpNameColumns();
                                            AdaptAddressColumns();
                                            AdaptPropertyColumns();
                                            AdaptColumn(1, COL_1023R_ESCROW_EXCHANGE_NUMBER, COL_ADPTR_ESCROW_EXCHANGE_NUMBER);
                                            AdaptColumn(1, COL_1023R_TRANSACTION_TYPE, COL_ADPTR_TRANSACTION_TYPE);
                                            AdaptClosingDateColumn();
                                            AdaptColumn(1, COL_1023R_WITHHOLDING_CALCULATION, COL_ADPTR_WITHHOLDING_CALCULATION);
                                            AdaptColumn(1, COL_1023R_TOTAL_SALES_PRICE, COL_ADPTR_TOTAL_SALES_PRICE);
                                            AdaptColumn(1, COL_1023R_OWNERSHIP_PERCENTAGE, COL_ADPTR_OWNERSHIP_PERCENTAGE);
                                            AdaptColumn(1, COL_1023R_AMOUNT_WITHHELD, COL_ADPTR_AMOUNT_WITHHELD);
                                            AdaptColumn(1, COL_1023R_AMT_SHLDVE_BEEN_WITHHELD, COL_ADPTR_AMT_SHLDVE_BEEN_WITHHELD);
                                            AdaptColumn(1, COL_1023R_EXEMPTION_STATUS, COL_ADPTR_EXEMPTION_STATUS);
                                            AdaptColumn(1, COL_1023R_EXEMPTION_TYPE, COL_ADPTR_EXEMPTION_TYPE);
                                            AdaptColumn(1, COL_1023R_SELLER_TRUST_TYPE, COL_ADPTR_SELLER_TRUST_TYPE);
                                            AdaptColumn(0, COL_1023R_REMITTER_ENTITY_TYPE, COL_ADPTR_REMITTER_ENTITY_TYPE);
                                            AdaptColumn(1, COL_1023R_SELLING_EXPENSES, COL_ADPTR_SELLING_EXPENSES);
                                            AdaptColumn(1, COL_1023R_PAID_POINTS, COL_ADPTR_PAID_POINTS);
                                            AdaptColumn(1, COL_1023R_DEPRECIATION, COL_ADPTR_DEPRECIATION);
                                            AdaptColumn(1, COL_1023R_DECREASE_TO_BASIS, COL_ADPTR_DECREASE_TO_BASIS);
                                            AdaptColumn(1, COL_1023R_PURCHASE_PRICE, COL_ADPTR_PURCHASE_PRICE);
                                            AdaptColumn(1, COL_1023R_COST_ADDITIONS_IMPROVE, COL_ADPTR_COST_ADDITIONS_IMPROVE);
                                            AdaptColumn(1, COL_1023R_OTHER_INCREASES_TO_BASIS, COL_ADPTR_OTHER_INCREASES_TO_BASIS);
                                            AdaptColumn(1, COL_1023R_PASSIVE_ACTIVITY_LOSSES, COL_ADPTR_PASSIVE_ACTIVITY_LOSSES);
                                            AdaptColumn(1, COL_1023R_PROMISSORY_NOTE_AMT, COL_ADPTR_PROMISSORY_NOTE_AMT);
                                            AdaptColumn(1, COL_1023R_INSTALLMENT_AMT, COL_ADPTR_INSTALLMENT_AMT);
                                            AdaptColumn(1, COL_1023R_INTEREST_RATE, COL_ADPTR_INTEREST_RATE);
                                            AdaptColumn(1, COL_1023R_REPAYMENT_PERIOD, COL_ADPTR_REPAYMENT_PERIOD);
                                            // The seller phone is copied with 0 and the buyer
                                            // phone with 1, the same values their format checks
                                            // used above.
                                            AdaptColumn(0, COL_1023R_PHONE_NUMBER, COL_ADPTR_PHONE_NUMBER);
                                            AdaptColumn(1, COL_1023R_BUYER_PHONE, COL_ADPTR_BUYER_PHONE);
                                            // The buyer groups are copied last, each ID before its
                                            // matching name.
                                            AdaptBuyerBUSIdColumns();
                                            AdaptBuyerBUSNameColumns();
                                            AdaptBuyerIdColumns();
                                            AdaptBuyerNameColumns();
                                            AdaptBuyerSpouseIdColumns();
                                            AdaptBuyerSpouseNameColumns();
                                            AdaptBuyerAddressColumns();
                                            // Clearing warnings happens only in this layout, and
                                            // it comes before the tax-year check so any result
                                            // that check adds is kept.
                                            DeleteWarningMessage();
                                            // As in the older layout, the tax-year check runs on
                                            // the adapted values and before the source columns are
                                            // removed.
                                            CheckFormSingleTaxYear();
                                            DeleteOtherNameSpouses();
                                            // Added only now, so the steps above still count the
                                            // 593COM columns.
                                            AdaptComputedColumns();
                                            // Dropping and then renaming the columns must stay the
                                            // final two steps, after every copy has read its
                                            // source column.
                                            Remove1023RColumns();
                                            RenameAdapterColumns();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the second run of CsvFileContainsBs fails after the
                                // column check has passed.
                                _Results.Add(new ValidationResult(94, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2, 0, "Not enough data was submitted for processing.  The file must contain one row of Withhold Agent data and a minimum of one row of Real Estate Withholding data."));
                            }
                        }
                    }
                    else
                    {
                        // Reached when the first CsvFileContainsBs check fails; nothing past this
                        // gate runs, so no column or field errors are reported for the file.
                        _Results.Add(new ValidationResult(94, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 2, 0, "Not enough data was submitted for processing.  The file must contain one row of Withhold Agent data and a minimum of one row of Real Estate Withholding data."));
                    }
                }
            }
            else
            {
                // A null table adds only this error; _OriginalDataTable is not set and the table
                // name is not changed.
                _Results.Add(new ValidationResult(95, ValidationResultState.ERROR, FILE_PROCESSING_ERROR, 1, 0, "The file does not contain any data."));
            }
            // The same return point serves every path, whether the table was fully adapted or the
            // run stopped early with errors in _Results.
            return AdaptorResult;
        }
    }
}
