/*
 * Validates and normalises the rows of the shared _AdaptedDataTable in place. Each method reads
 * the raw COL_1023R_ columns of every row, adds ValidationResult entries to the shared _Results
 * list, and writes cleaned values into the matching COL_ADPTR_ columns. Result codes are (column
 * ordinal + 1) * 100 plus a per-check offset; rows are reported as index + 2 and columns as
 * ordinal + 1. Most checks skip a field once IsFieldInError reports it for that row, and the spec
 * checks wrap failing values in angle brackets. AdaptTaxYearColumn writes an imputed year back
 * into the raw Tax Year column, and the Closing Date cross-check and CheckFormSingleTaxYear later
 * compare against that column, so their relative order decides which rows pass. A tax year of 2020
 * or later, together with a column count equal to MAX_ADAPTED_SWIFT593COM_COLUMNS, changes the ID
 * Type rules and lets Closing Date be empty.
 */
using System;
using System.Text.RegularExpressions;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
  /// <summary>
  /// This class defines an Adaptor CSV file consisting of a single Main Data File only (namely, Form 1023-R).
  /// </summary>
  public partial class Adaptor1023R : IAdaptor
  {
    #region Private Methods

    /// <summary>
    /// This method transforms and adapts a set of combined name columns in the adapted DataTable originating 
    /// from the parsed Main Data File.
    /// The name columns are parsed into an individual or other name, treating name parts as being 
    /// mutually exclusive.  All name column values are stripped of all "-" characters and replaced with a space.
    /// A valid individual name requires that First Name and Last Name values also be specified.
    /// When either different information, or cross-field errors are found in the parsed data, it is annotated
    /// with an error condition and skipped in subsequent processing.
    /// </summary>
    private void AdaptNameColumns()
    {
      // Every result code in this method is (First Name ordinal + 1) * 100 plus an offset. With
      // First Name at ordinal 4, the "both names" error is 500 + 21 = 521. The +20 value set here
      // is replaced before any result is added.
      Int32 errCode = (_AdaptedDataTable.Columns[COL_1023R_FIRST_NAME].Ordinal + 1) * 100 + 20;

      // Check the Individual and Other Name structures
      for ( int i = 0; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        // The two flags choose one of three outcomes: both set gives error 21, neither set gives
        // error 22, and exactly one set selects either the individual path or the other-name path.
        bool isIndividualInferred = IsIndividualInferred( _AdaptedDataTable.Rows[i] );
        bool isOtherInferred = IsOtherInferred( _AdaptedDataTable.Rows[i] );
        // The tax year is read from the row at index 1 on every iteration, not from row i, so one
        // year governs the ID Type checks of all rows. An empty value yields 0.
        Int32 taxYear = Convert.ToInt32( String.IsNullOrEmpty( _AdaptedDataTable.Rows[ 1 ][ COL_1023R_TAX_YEAR ].ToString( ) ) ? 0 : _AdaptedDataTable.Rows[ 1 ][ COL_1023R_TAX_YEAR ] );

        // When that Tax Year is empty, the year falls back to the third slash-separated part of
        // the same row's Closing Date, so "6/15/2021" gives 2021. An empty date leaves 0, which
        // counts as before 2020 in the gated checks below.
        if (taxYear == 0)
        {
          taxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split(new char[] { '/' })[2]));
        }

        // Check that both are provided
        if ( isIndividualInferred && isOtherInferred )
        {
          errCode = ( _AdaptedDataTable.Columns[ COL_1023R_FIRST_NAME ].Ordinal + 1 ) * 100 + 21;
          // Row index i is reported as i + 2, so the row at index 0 appears as row 2, and the
          // column is reported as its ordinal + 1.
          _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_FIRST_NAME, i + 2,
                                              _AdaptedDataTable.Columns[ COL_1023R_FIRST_NAME ].Ordinal + 1,
                                              "Both Individual and Other name fields were provided." ) );
        }
        else if ( !isIndividualInferred && !isOtherInferred )
        {
          errCode = ( _AdaptedDataTable.Columns[ COL_1023R_FIRST_NAME ].Ordinal + 1 ) * 100 + 22;
          _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_FIRST_NAME, i + 2,
                                              _AdaptedDataTable.Columns[ COL_1023R_FIRST_NAME ].Ordinal + 1,
                                              "Neither Individual nor Other name fields were provided." ) );
        }
        else
        {
          // Determine the inferred name
          if ( isIndividualInferred )
          {
            // Perform field value checks
            if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_FIRST_NAME ].ToString( ) == string.Empty )
            {
              // First Name is tested before Last Name, so a row missing both gets only the First
              // Name error (offset 23). The Last Name error (offset 24) is coded against the Last
              // Name column's own ordinal.
              errCode = ( _AdaptedDataTable.Columns[ COL_1023R_FIRST_NAME ].Ordinal + 1 ) * 100 + 23;
              _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_FIRST_NAME, i + 2,
                                                  _AdaptedDataTable.Columns[ COL_1023R_FIRST_NAME ].Ordinal + 1,
                                                  "The field 'First Name' cannot be empty when an individual name is inferred." ) );
            }
            else if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_LAST_NAME ].ToString( ) == string.Empty )
            {
              errCode = ( _AdaptedDataTable.Columns[ COL_1023R_LAST_NAME ].Ordinal + 1 ) * 100 + 24;
              _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_LAST_NAME, i + 2,
                                                  _AdaptedDataTable.Columns[ COL_1023R_LAST_NAME ].Ordinal + 1,
                                                  "The field 'Last Name' cannot be empty when an individual name is inferred." ) );
            }
            else
            {
              // This first ID Type rule applies only when the year is before 2020, or when the
              // column count differs from MAX_ADAPTED_SWIFT593COM_COLUMNS. It rejects FEIN and
              // CACORP, compared in upper case, with offset 26. For example, "fein" with a 2019
              // year gives error 26, while the same value with a 2021 year and the full column
              // count falls through to the next rule.
              if ( ( ( _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) == "CACORP" ||
                       _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) == "FEIN" ) &&
                       !IsFieldInError( COL_1023R_ID_TYPE, i ) ) && ( taxYear < 2020 || ( taxYear >= 2020 && !(_AdaptedDataTable.Columns.Count == MAX_ADAPTED_SWIFT593COM_COLUMNS) ) ) )
              {
                errCode = ( _AdaptedDataTable.Columns[ COL_1023R_ID_TYPE ].Ordinal + 1 ) * 100 + 26;
                _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_ID_TYPE, i + 2,
                                                    _AdaptedDataTable.Columns[ COL_1023R_ID_TYPE ].Ordinal + 1,
                                                    "The field 'ID Type' cannot be a FEIN or CACORP when an individual name is entered." ) );
              }
              else if ((_AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() == "CACORP" ||
                    _AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() == "FEIN" ||
                    _AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() == "SOSL") &&
                    !IsFieldInError(COL_1023R_ID_TYPE, i))
              {
                // The second rule has no year gate and also rejects SOSL. The first rule never
                // tests SOSL, so SOSL is caught here with offset 40 whatever the year, unless
                // IsFieldInError reports the field. At most one of the two ID Type errors is added
                // per row.
                errCode = (_AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1) * 100 + 40;
                _Results.Add(new ValidationResult(errCode, ValidationResultState.ERROR, COL_1023R_ID_TYPE, i + 2,
                                                  _AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1,
                                                  "The field 'ID Type' cannot be FEIN, CACORP, or SOSL when an individual name is entered."));
              }

              // Drop any hyphens from the individual name
              _AdaptedDataTable.Rows[i][COL_ADPTR_LINE1_LAST_NAME] = (_AdaptedDataTable.Rows[i][COL_1023R_LAST_NAME].ToString()).Replace("-", " ");
              // The name is written even when an ID Type error was just added. Hyphens become
              // spaces, so "Smith-Jones" is written as "Smith Jones". Last name goes into the
              // line-1 column and first name into the line-2 column, the same columns the
              // other-name path fills.
              _AdaptedDataTable.Rows[i][ COL_ADPTR_LINE2_FIRST_NAME ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_FIRST_NAME ].ToString( ) ).Replace( "-", " " );
              // The middle initial is copied without the hyphen replacement applied to the other
              // name parts.
              _AdaptedDataTable.Rows[ i ][ COL_ADPTR_MIDDLE_INITIAL ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_MIDDLE_INITIAL ].ToString( ) );
              // "I" marks the row as an individual name, and the other-name path writes "O" into
              // the same column. Rows that hit the first/last name errors or the both/neither
              // errors get neither value.
              _AdaptedDataTable.Rows[ i ][ COL_ADPTR_INDIVIDUAL_OTHER ] = "I";
            }
          }
          else if ( isOtherInferred )
          {
            // Perform field value checks
            if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE1 ].ToString( ) == string.Empty )
            {
              // Handle the variant cases where the first Other Name has been omitted by consolidating the name parts
              // and using the first Other Name because, per the SWIFT-593 specification,
              // it must be populated.
              errCode = ( _AdaptedDataTable.Columns[ COL_1023R_OTHER_NAME_LINE1 ].Ordinal + 1 ) * 100 + 25;
              _Results.Add( new ValidationResult( errCode, ValidationResultState.WARNING, COL_1023R_OTHER_NAME_LINE1, i + 2,
                                                  _AdaptedDataTable.Columns[ COL_1023R_OTHER_NAME_LINE1 ].Ordinal + 1,
                                                  "The field 'Other Name Line 1' was empty, but the field 'Other Name Line 2' contained a value." ) );

              // Reset the Other Name fields
              _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE1 ] = _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE2];
              _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE2 ] = string.Empty;
            }

            // With the year gate open (before 2020, or column count not equal to
            // MAX_ADAPTED_SWIFT593COM_COLUMNS), an other name needs ID Type CACORP, FEIN, UNKNOWN
            // or NONE. Anything else, SOSL included, gives offset 27. For example, "SOSL" with a
            // 2019 year fails here, but with a 2021 year and the full column count the gate is
            // closed and the later branch accepts it.
            if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) != "CACORP" &&
                 _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) != "FEIN" &&
                 _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) != "UNKNOWN" &&
                 _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) != "NONE" &&
                 !IsFieldInError( COL_1023R_ID_TYPE, i ) && ( taxYear < 2020 || ( taxYear >= 2020 && !(_AdaptedDataTable.Columns.Count == MAX_ADAPTED_SWIFT593COM_COLUMNS) ) ) )
            {
              errCode = ( _AdaptedDataTable.Columns[ COL_1023R_ID_TYPE ].Ordinal + 1 ) * 100 + 27;
              _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_ID_TYPE, i + 2,
                                                  _AdaptedDataTable.Columns[ COL_1023R_ID_TYPE ].Ordinal + 1,
                                                  "The field 'ID Type' must be a FEIN, CACORP when 'Other Name Line 1' field is entered." ) );

              // The trust test runs only for rows that already failed the gated ID Type rule, so
              // an SSN on a trust-like name yields both offset 27 and offset 28. Both name lines
              // are upper-cased before IsTrustInferred receives them.
              if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_ID_TYPE ].ToString( ).ToUpper( ) == "SSN" &&
                   ( IsTrustInferred( _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE1 ].ToString().ToUpper() ) ||
                     IsTrustInferred( _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE2 ].ToString() .ToUpper() ) ) )
              {
                errCode = ( _AdaptedDataTable.Columns[ COL_1023R_ID_TYPE ].Ordinal + 1 ) * 100 + 28;
                _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, COL_1023R_ID_TYPE, i + 2,
                                                    _AdaptedDataTable.Columns[ COL_1023R_ID_TYPE ].Ordinal + 1,
                                                    "The field 'ID Type' cannot be an SSN when the name infers a Trust." ) );
              }
            }
            else if (_AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() != "CACORP" &&
                     _AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() != "FEIN" &&
                     _AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() != "UNKNOWN" &&
                     _AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() != "NONE" &&
                     _AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() != "SOSL" &&
                     !IsFieldInError(COL_1023R_ID_TYPE, i))
            {
              // This branch is reached when the gated rule did not fire. With the gate open, any
              // value that fails here would already have failed the gated rule, so this branch
              // adds errors only when the gate is closed. It then accepts SOSL as well and reports
              // offset 41 for anything outside the five accepted values.
              errCode = (_AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1) * 100 + 41;
              _Results.Add(new ValidationResult(errCode, ValidationResultState.ERROR, COL_1023R_ID_TYPE, i + 2,
                                                _AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1,
                                                "The field 'ID Type' must be a FEIN, CACORP, or SOSL when 'Other Name Line 1' field is entered."));

              // As in the gated branch, an SSN combined with a trust-like name in either line adds
              // offset 28 alongside offset 41.
              if (_AdaptedDataTable.Rows[i][COL_1023R_ID_TYPE].ToString().ToUpper() == "SSN" &&
                   (IsTrustInferred(_AdaptedDataTable.Rows[i][COL_1023R_OTHER_NAME_LINE1].ToString().ToUpper()) ||
                     IsTrustInferred(_AdaptedDataTable.Rows[i][COL_1023R_OTHER_NAME_LINE2].ToString().ToUpper())))
              {
                errCode = (_AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1) * 100 + 28;
                _Results.Add(new ValidationResult(errCode, ValidationResultState.ERROR, COL_1023R_ID_TYPE, i + 2,
                                                    _AdaptedDataTable.Columns[COL_1023R_ID_TYPE].Ordinal + 1,
                                                    "The field 'ID Type' cannot be an SSN when the name infers a Trust."));
              }
            }

            // Remove all commas and periods from Other names
            // Drop any hyphens from the other names
            _AdaptedDataTable.Rows[ i ][ COL_ADPTR_LINE1_LAST_NAME ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE1 ].ToString( ) ).Replace( "-", " " ).Replace(".", "").Replace(",", "");
            // Other names are cleaned in a fixed order: hyphens become spaces, then periods and
            // commas are removed. So "Smith-Jones, L.L.C." becomes "Smith Jones LLC". This is the
            // line-2 counterpart of the line-1 write, and both run whether or not an ID Type error
            // was added.
            _AdaptedDataTable.Rows[ i ][ COL_ADPTR_LINE2_FIRST_NAME ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_OTHER_NAME_LINE2 ].ToString( ) ).Replace( "-", " " ).Replace(".", "").Replace(",", "");
            // "O" marks the row as an other-name filer, in the same column that holds "I" for
            // individuals.
            _AdaptedDataTable.Rows[ i ][ COL_ADPTR_INDIVIDUAL_OTHER ] = "O";
          }
        }
      }
    }

    /// <summary>
    /// This method transforms and adapts the set of parcel number columns types in the adapted DataTable 
    /// originating from the parsed Main Data File.
    /// No dashes, punctuation, etc. are removed to put them in the expected Adapter format.
    /// When the Parcel Number and County are lacking yet the Property Address is specified as a fallback,
    /// the fields are reformatted to remove periods, commas, etc. to conform to the expected Adapter format.
    /// </summary>
    private void AdaptParcelAndPropertyColumns()
    {
      // Only offset 21 is used; for example, Parcel Number at ordinal 7 gives (7 + 1) * 100 + 20 +
      // 1 = 821. The loop starts at index 1, so the row at index 0 is never checked or adapted
      // here.
      Int32 errCode = ( _AdaptedDataTable.Columns[ COL_1023R_PARCEL_NUMBER ].Ordinal + 1 ) * 100 + 20;

      // Check the Parcel Number and Property Address structures
      for ( int i = 1; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        // Each row starts with neither kind of location. Each block below that finds data sets its
        // own flag, and both flags may be set together.
        bool isParcelInfo = false;
        bool isPropertyInfo = false;

        // A non-empty Parcel Number is copied together with its county exactly as given, with no
        // punctuation removed. An empty county is copied as well.
        if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_PARCEL_NUMBER ].ToString( ) != string.Empty )
        {
          _AdaptedDataTable.Rows[ i ][ COL_ADPTR_PARCEL_NUMBER ] = _AdaptedDataTable.Rows[ i ][ COL_1023R_PARCEL_NUMBER ];
          _AdaptedDataTable.Rows[ i ][ COL_ADPTR_PARCEL_COUNTY ] = _AdaptedDataTable.Rows[ i ][ COL_1023R_PARCEL_COUNTY ];
          isParcelInfo = true;
        }

        // The address is handled independently of the parcel, so a row with both gets both sets of
        // adaptor columns filled.
        if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_PROPERTY_ADDRESS ].ToString( ) != string.Empty )
        {
          // Periods, commas, apostrophes and backticks are deleted rather than replaced, so "12
          // O'Neil St., Apt. 3" becomes "12 ONeil St Apt 3".
          _AdaptedDataTable.Rows[ i ][ COL_ADPTR_PROPERTY_ADDRESS ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_PROPERTY_ADDRESS ].ToString( ) ).Replace( ".", string.Empty ).Replace( ",", string.Empty ).Replace( "'", string.Empty ).Replace( "`", string.Empty );
          // City gets only the hyphen-to-space change, so "North-Ridge" becomes "North Ridge".
          // City is written only when the address is non-empty.
          _AdaptedDataTable.Rows[ i ][ COL_ADPTR_PROPERTY_CITY ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_PROPERTY_CITY ].ToString( ) ).Replace( "-", " " );
          isPropertyInfo = true;
        }

        // The error is raised only when both Parcel Number and Property Address are empty. A
        // county or city supplied without them does not count.
        if ( !isParcelInfo && !isPropertyInfo )
        {
          _Results.Add( new ValidationResult( errCode + 1, ValidationResultState.ERROR, COL_1023R_PARCEL_NUMBER, i + 2,
                                              _AdaptedDataTable.Columns[ COL_1023R_PARCEL_NUMBER ].Ordinal + 1,
                                              "Neither the 'Parcel Number' nor the 'Property Address' fields were provided." ) );
        }
      }
    }

    /// <summary>
    /// This method transforms and adapts the set of property address columns types in the adapted DataTable 
    /// originating from the parsed Main Data File.
    /// When the Property Address is specified with this being the only address-like information,
    /// the fields are reformatted to remove periods, commas, apostrophes, etc. to conform to 
    /// the expected Adapter format.
    /// </summary>
    private void AdaptPropertyColumns()
    {
      // Uses the same code scheme as the parcel check, with a single error at offset 21 on the
      // Property Address column. Rows start at index 1.
      Int32 errCode = ( _AdaptedDataTable.Columns[ COL_1023R_PROPERTY_ADDRESS ].Ordinal + 1 ) * 100 + 20;

      // Check the Property Address structures
      for ( int i = 1; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        bool isPropertyInfo = false;

        if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_PROPERTY_ADDRESS ].ToString( ) != string.Empty )
        {
          // The cleanup matches the parcel method's address cleanup, but this method writes
          // neither a city nor any parcel column.
          _AdaptedDataTable.Rows[ i ][ COL_ADPTR_PROPERTY_ADDRESS ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_PROPERTY_ADDRESS ].ToString( ) ).Replace( ".", string.Empty ).Replace( ",", string.Empty ).Replace( "'", string.Empty ).Replace( "`", string.Empty );
          isPropertyInfo = true;
        }

        // An empty address is always an error here, because no parcel data is considered as a
        // substitute.
        if ( !isPropertyInfo )
        {
          _Results.Add( new ValidationResult( errCode + 1, ValidationResultState.ERROR, COL_1023R_PROPERTY_ADDRESS, i + 2,
                                              _AdaptedDataTable.Columns[ COL_1023R_PROPERTY_ADDRESS ].Ordinal + 1,
                                              "The 'Property Address' field was not provided." ) );
        }
      }
    }

    /// <summary>
    /// This method performs a consistency check between the Tax Year and the year represented by the
    /// Closing Date per the SWIFT 593 COM specification, namely, that years must be consistent
    /// so that there is only one tax year represented, with errors annotated for any failing records.
    /// </summary>
    private void CheckFormSingleTaxYear( )
    {
      // Codes use offset 50 on the Tax Year column, and the mismatch error is reported at 51.
      Int32 errCode = ( _AdaptedDataTable.Columns[ COL_1023R_TAX_YEAR ].Ordinal + 1 ) * 100 + 50;
      // expectedTaxYear stays null until the first row whose Tax Year is not in error. That row's
      // value becomes the reference for every later row.
      string expectedTaxYear = null;

      // Note that this is run after the Tax Year and Closing Date fields have been validated to be valid years.
      for ( int i = 1; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        // Check Tax Year
        if ( !IsFieldInError( COL_1023R_TAX_YEAR, i ) )
        {
          // The comparison is an exact string match, so with a reference of "2021" a later "2022"
          // is an error, and so is "2021 " with a trailing space. Rows in error are neither
          // compared nor used as the reference.
          if ( expectedTaxYear != null )
          {
            // Check against the expected Tax Year
            if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ].ToString( ) != expectedTaxYear )
            {
              // Only the mismatching row is flagged and the reference is not changed, so years
              // 2021, 2022, 2021 give one error, on the middle row.
              _Results.Add( new ValidationResult( errCode + 1, ValidationResultState.ERROR, COL_1023R_TAX_YEAR, i + 2,
                                                  _AdaptedDataTable.Columns[ COL_1023R_TAX_YEAR ].Ordinal + 1,
                                                  "The field value [" + _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ] + "] is not consistent with prior records that indicate a 'Tax Year' of [" + expectedTaxYear + "]." ) );
              // Need not adapt this value later since this condition is an error and everything fails
            }
          }
          else
          {
            // Initialize the expected Tax Year to the first good record
            expectedTaxYear = _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ].ToString();
          }
        }
      }
    }

    /// <summary>
    /// This method transforms and adapts the Tax Year column in the adapted DataTable 
    /// originating from the parsed Main Data File.
    /// If the Tax Year is non-numeric or empty, it is inferred from the Tax Year of the Closing Date.
    /// </summary>
    private void AdaptTaxYearColumn( )
    {
      // Warnings use offset 21 on the Tax Year column, and rows start at index 1.
      Int32 errCode = ( _AdaptedDataTable.Columns[ COL_1023R_TAX_YEAR ].Ordinal + 1 ) * 100 + 20;

      // Check the Tax Year
      for ( int i = 1; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        // A row whose Tax Year is already in error is skipped entirely, so its adaptor Tax Year
        // column is never written.
        if ( !IsFieldInError( COL_1023R_TAX_YEAR, i ) )
        {
          if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ].ToString( ) == string.Empty )
          {
            // Perform this check here as opposed to the CheckFieldSpecification method because CheckFieldSpecification ignores any
            // Default field specifications for which no data is provided to impose the default value.

            // This field is required, so alternatively infer it from the Closing Date.
            // Since the Closing Date will be validated next, the Tax Year will be taken from its transformed value.

            // First check for a Closing Date error, and if so, then suppress the issue of the Tax Year warning.
            if ( IsFieldInError( COL_1023R_CLOSING_DATE, i ) )
            {
              // With a bad Closing Date there is no year to borrow. The row keeps an empty Tax
              // Year, gets no warning, and its adaptor Tax Year stays unset.
              continue;
            }

            // The third slash-separated part is taken as the year, so "3/7/2021" gives "2021". The
            // date value must have at least three such parts.
            string closingDateTaxYearString = _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ].ToString().Split(new Char[] { '/' })[ 2 ];

            // A missing Tax Year is reported as a warning, not an error, because a value is
            // supplied from the date.
            _Results.Add( new ValidationResult( errCode + 1, ValidationResultState.WARNING, COL_1023R_TAX_YEAR, i + 2,
                                                _AdaptedDataTable.Columns[ COL_1023R_TAX_YEAR ].Ordinal + 1,
                                                "The required field value is empty.  The 'Tax Year' value of [" + closingDateTaxYearString + "] will be inferred from the 'Closing Date'." ) );

            // Impute the value to be adapted to the Closing Date Tax Year
            _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ] = closingDateTaxYearString;
            // The imputed year is also written into the raw Tax Year column, so the Closing Date
            // cross-check and CheckFormSingleTaxYear compare against it. When they run after this
            // method, an imputed row agrees with its own date.
            _AdaptedDataTable.Rows[ i ][ COL_ADPTR_TAX_YEAR ] = _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ];
          }
          else
          {
            // A supplied Tax Year is copied as given. Its agreement with the Closing Date is
            // checked in AdaptClosingDateColumn.
            _AdaptedDataTable.Rows[ i ][ COL_ADPTR_TAX_YEAR ] = _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ];
          }
        }
      }
    }

    /// <summary>
    /// This method validates and parses the Closing Date column in the adapted DataTable 
    /// originating from the parsed Main Data File.
    /// It is checked to be a valid date and reformatted to two-digit month and year values separated by slashes.
    /// When there is a date error, then the field is annotated with an error condition and skipped in subsequent processing.
    /// </summary>
    private void AdaptClosingDateColumn()
    {
      // Codes use offset 21 for a year mismatch and offset 22 for an invalid date, both on the
      // Closing Date column.
      Int32 errCode = ( _AdaptedDataTable.Columns[ COL_1023R_CLOSING_DATE ].Ordinal + 1 ) * 100 + 20;

      // As in AdaptNameColumns, the gate year comes from the row at index 1 and falls back to that
      // row's Closing Date year, so "12/31/2019" gives 2019. It is computed once and applied to
      // all rows.
      Int32 taxYear = Convert.ToInt32( String.IsNullOrEmpty( _AdaptedDataTable.Rows[ 1 ][ COL_1023R_TAX_YEAR ].ToString( ) ) ? 0 : _AdaptedDataTable.Rows[ 1 ][ COL_1023R_TAX_YEAR ] );

      if (taxYear == 0)
      {
        taxYear = Convert.ToInt32(String.IsNullOrEmpty(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString()) ? 0 : Convert.ToInt32(_AdaptedDataTable.Rows[1][COL_1023R_CLOSING_DATE].ToString().Split(new char[] { '/' })[2]));
      }

      // Check the Closing Date; note that all dates are checked so "09/31" returns an initial year failure

      for ( int i = 1; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        if ( !IsFieldInError( COL_1023R_CLOSING_DATE, i ) )
        {
          // With the gate open, every date is validated, so an empty Closing Date is passed to
          // DateIsValid. With the gate closed (2020 or later and a column count equal to
          // MAX_ADAPTED_SWIFT593COM_COLUMNS), an empty or blank date is skipped without any error.
          if ( taxYear < 2020 || ( taxYear >= 2020 && !(_AdaptedDataTable.Columns.Count == MAX_ADAPTED_SWIFT593COM_COLUMNS) ) )
          {
            // Perform field value checks
            if ( DateIsValid( _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ].ToString( ) ) )
            {
              // Perform a cross-check to determine if the Tax Year is consistent with prior records
              // so far encountered in the ADR file and that its tax year equals the Tax Year specified in the closing date.
              string closingDateTaxYearString = _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ].ToString().Split( new Char[] { '/' } )[ 2 ];
              // This is an exact string comparison: Tax Year "2021" against "1/5/2022", which
              // yields "2022", is a mismatch. A row whose Tax Year was imputed from this date
              // compares equal.
              if ( _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ].ToString( ) != closingDateTaxYearString )
              {
                // Here, the Closing Date tax year value is not consistent with the indicated Tax Year.
                // This check is based on applying the Tax Year to every ADR record so that they all have the same Tax Year value
                // that equals the Tax Year value of the Closing Date.
                // 
                // Note that another possibility that is excluded is that the Closing Dates are not all the same tax year,
                // which would be reasonable since a monthly 1023-R could have different tax year applicable dates.
                // If this notion of mixed-year Closing Dates in a given batch file were permitted, we
                // would want to check the record against the Tax Year indicated in the file header for validity
                // and we would not set the  _AdaptedDataTable.Rows[i][COL_ADPTR_TAX_YEAR] value to the record Tax Year value since that
                // subverts the check required if Closing Date tax years could be different.
                // Currently, we do not permit Closing Dates to be different.
                
                // Check to see if error has been previously logged for the Tax Year field
                if (IsFieldInError(COL_1023R_TAX_YEAR, i))
                {
                  // Leaves the row without a mismatch error and without an adapted Closing Date,
                  // because the Tax Year already has its own error.
                  continue;
                }

                // On a mismatch the raw Tax Year is still copied to the adaptor column, but the
                // adaptor Closing Date column is left unset.
                _AdaptedDataTable.Rows[ i ][ COL_ADPTR_TAX_YEAR ] = _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ];
                _Results.Add( new ValidationResult( errCode + 1, ValidationResultState.ERROR, COL_1023R_CLOSING_DATE, i + 2,
                                                    _AdaptedDataTable.Columns[ COL_1023R_CLOSING_DATE ].Ordinal + 1,
                                                    "The tax year [" + closingDateTaxYearString + "] of the 'Closing Date' field is not consistent with the value [" +
                                                    _AdaptedDataTable.Rows[ i ][ COL_1023R_TAX_YEAR ] + "] of the 'Tax Year' field." ) );
              }
              else
              {
                // Runs only when the years agree. Month and day are left-padded to two digits and
                // the year is kept as given, so "3/7/2021" becomes "03/07/2021".
                _AdaptedDataTable.Rows[ i ][ COL_ADPTR_CLOSING_DATE ] = ( _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ].ToString( ).Split( new Char[] { '/' } )[ 0 ].PadLeft( 2, '0' ) +
                                                                            "/" + _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ].ToString( ).Split( new Char[] { '/' } )[ 1 ].PadLeft( 2, '0' ) +
                                                                            "/" + _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ].ToString( ).Split( new Char[] { '/' } )[ 2 ] );
              }
            }
            else
            {
              // An invalid date gets offset 22 and no adapted value, and the raw value is quoted
              // in the message.
              _Results.Add( new ValidationResult( errCode + 2, ValidationResultState.ERROR, COL_1023R_CLOSING_DATE, i + 2,
                                                  _AdaptedDataTable.Columns[ COL_1023R_CLOSING_DATE ].Ordinal + 1,
                                                  "The field 'Closing Date' contains an invalid date [" + _AdaptedDataTable.Rows[ i ][ COL_1023R_CLOSING_DATE ] + "]." ) );
            }
          }
          else
          {
            // For the 2020 ADR, the Closing Date is optional when the parcel information is not available -- either parcel number or parcel address.

            if (_AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString().Trim() != string.Empty)
            {
              // A non-blank date goes through the same validity, year-match and reformatting steps
              // as the gated branch, with the same offsets.
              if (DateIsValid(_AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString()))
              {
                // Perform a cross-check to determine if the Tax Year is consistent with prior records
                // so far encountered in the ADR file and that its tax year equals the Tax Year specified in the closing date.
                string closingDateTaxYearString = _AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString().Split(new Char[] { '/' })[2];
                if (_AdaptedDataTable.Rows[i][COL_1023R_TAX_YEAR].ToString() != closingDateTaxYearString)
                {
                  // Here, the Closing Date tax year value is not consistent with the indicated Tax Year.
                  // This check is based on applying the Tax Year to every ADR record so that they all have the same Tax Year value
                  // that equals the Tax Year value of the Closing Date.
                  // 
                  // Note that another possibility that is excluded is that the Closing Dates are not all the same tax year,
                  // which would be reasonable since a monthly 1023-R could have different tax year applicable dates.
                  // If this notion of mixed-year Closing Dates in a given batch file were permitted, we
                  // would want to check the record against the Tax Year indicated in the file header for validity
                  // and we would not set the  _AdaptedDataTable.Rows[i][COL_ADPTR_TAX_YEAR] value to the record Tax Year value since that
                  // subverts the check required if Closing Date tax years could be different.
                  // Currently, we do not permit Closing Dates to be different.

                  if (IsFieldInError(COL_1023R_TAX_YEAR, i))
                  {
                    continue;
                  }

                  // Mirrors the gated branch: a mismatch copies the raw Tax Year but writes no
                  // adapted Closing Date.
                  _AdaptedDataTable.Rows[i][COL_ADPTR_TAX_YEAR] = _AdaptedDataTable.Rows[i][COL_1023R_TAX_YEAR];
                  _Results.Add(new ValidationResult(errCode + 1, ValidationResultState.ERROR, COL_1023R_CLOSING_DATE, i + 2,
                                                      _AdaptedDataTable.Columns[COL_1023R_CLOSING_DATE].Ordinal + 1,
                                                      "The tax year [" + closingDateTaxYearString + "] of the 'Closing Date' field is not consistent with the value [" +
                                                      _AdaptedDataTable.Rows[i][COL_1023R_TAX_YEAR] + "] of the 'Tax Year' field."));
                }
                else
                {
                  // Uses the same padding as the gated branch, so "11/2/2020" becomes
                  // "11/02/2020".
                  _AdaptedDataTable.Rows[i][COL_ADPTR_CLOSING_DATE] = (_AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString().Split(new Char[] { '/' })[0].PadLeft(2, '0') +
                                                                            "/" + _AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString().Split(new Char[] { '/' })[1].PadLeft(2, '0') +
                                                                            "/" + _AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE].ToString().Split(new Char[] { '/' })[2]);
                }
              }
              else
              {
                // The same invalid-date error at offset 22, raised in this branch only for
                // non-blank dates.
                _Results.Add(new ValidationResult(errCode + 2, ValidationResultState.ERROR, COL_1023R_CLOSING_DATE, i + 2,
                                                    _AdaptedDataTable.Columns[COL_1023R_CLOSING_DATE].Ordinal + 1,
                                                    "The field 'Closing Date' contains an invalid date [" + _AdaptedDataTable.Rows[i][COL_1023R_CLOSING_DATE] + "]."));
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// This method validates the Withholding Calculation column in the adapted DataTable 
    /// originating from the parsed Main Data File to ensure that the value conforms
    /// to the SWIFT SW01x571 7.82.26.30 specification.
    /// </summary>
    private void CheckWithholdingCalculationSpecification()
    {
      // The column is fixed, and checks start at index 1, so the row at index 0 is left untouched.
      string columnName = COL_1023R_WITHHOLDING_CALCULATION;
      Int32 startingIndex = 1;

      // The Withholding Calculation column is a validated numeric field with leading zeros before the decimal point removed.
      Regex regex = new Regex( @"^[0]*\." );
      // The first pattern, anchored at the start, strips any run of zeros that directly precedes
      // the decimal point. The second pattern accepts only digits, spaces and periods, and it also
      // matches an empty value.
      Regex alternateRegex = new Regex( @"^[0-9 \.]*$" );
      // Only one code is used: (ordinal + 1) * 100 + 3, so ordinal 11 gives 1203.
      Int32 errCode = ( _AdaptedDataTable.Columns[ columnName ].Ordinal + 1 ) * 100 + 3;

      for ( int i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        if ( IsFieldInError( columnName, i ) )
        {
          continue;
        }

        // The zero-stripping rewrite is stored before validation. "000.50" becomes ".50" and "0.5"
        // becomes ".5", while "10.50" and "000" are left alone because their zeros are not
        // followed directly by the point.
        _AdaptedDataTable.Rows[ i ][ columnName ] = regex.Replace( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ), "." );

        // Perform field checks against the Regex for all records
        if ( alternateRegex != null )
        {
          // Because the rewrite happens first, the error message and the bracketed value show the
          // stripped text. "1,234.00" fails on the comma and "-5" fails on the minus sign, while
          // an empty value passes.
          if ( !alternateRegex.IsMatch( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ) ) )
          {
            _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, columnName, i + 2,
                                                _AdaptedDataTable.Columns[ columnName ].Ordinal + 1,
                                                "The field value [" + _AdaptedDataTable.Rows[ i ][ columnName ] + "] does not meet the field specification.  Please check the field length and format." ) );
            // The failing value is kept in the row but wrapped in angle brackets; the row itself
            // is not removed.
            _AdaptedDataTable.Rows[ i ][ columnName ] = "<" + _AdaptedDataTable.Rows[ i ][ columnName ] + ">";
          }
        }
      }
    }

    /// <summary>
    /// This method checks the specification of all columns in the adapted DataTable originating from the 
    /// parsed Main Data File with the noted exceptions or caveats.
    /// Empty entries in the columns are treated as valid entries, unless the spec includes a default value. In that
    /// case, the column value is set to the default value.
    /// When there is a format condition, then the field is annotated with an error condition and skipped in subsequent processing.
    /// </summary>
    /// <param name="startingIndex">The starting row offset to begin evaluation.</param>
    /// <param name="columnName">The adapted data table column name.</param>
    /// <param name="regex">A compiled regular expression if available.</param>
    /// <param name="alternateRegex">A compiled regular expression if the preferred Regex expression is not available. This is
    /// placed here because of a known problem with Regex containing a question mark with proposed resolution by Microsoft for 
    /// the .NET framework version 4.0.</param>
    private void CheckFieldSpecification( Int32 startingIndex, string columnName, Regex regex, Regex alternateRegex )
    {
      // Offset 3 is the only code. A value is flagged only when it matches neither pattern, so the
      // second pattern widens what the first accepts. A null first pattern disables the check for
      // every row.
      Int32 errCode = ( _AdaptedDataTable.Columns[ columnName ].Ordinal + 1 ) * 100 + 3;
      for ( int i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        if ( IsFieldInError( columnName, i ) )
        {
          continue;
        }

        // Perform field checks against the Regex for all records
        // Note that empty fields are flagged as SWIFT file errors.
        // Since the type is inferred, we test against the alternateRegex for a match, either set representing an error condition.

        // Recall that if a match is initiated against a null expression, this evaluates to true.
        if ( regex != null )
        {
          if ( !regex.IsMatch( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ) ) )
          {
            // The second pattern is consulted only for values that the first pattern rejects.
            if ( !alternateRegex.IsMatch( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ) ) )
            {
              _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, columnName, i + 2,
                                                  _AdaptedDataTable.Columns[ columnName ].Ordinal + 1,
                                                  "The field value [" + _AdaptedDataTable.Rows[ i ][ columnName ] + "] does not meet the field specification.  Please check the field length and format." ) );
              // Failing values are wrapped in angle brackets in place, so "AB#1" becomes "<AB#1>".
              _AdaptedDataTable.Rows[ i ][ columnName ] = "<" + _AdaptedDataTable.Rows[ i ][ columnName ] + ">";
            }
          }
        }
      }
    }

    /// <summary>
    /// This method checks the specification of all columns in the adapted DataTable originating from the 
    /// parsed Main Data File with the noted exceptions or caveats.
    /// Empty entries in the columns are treated as valid entries, unless the spec includes a default value. In that
    /// case, the column value is set to the default value.
    /// When there is a format condition, then the field is annotated with an error condition and skipped in subsequent processing.
    /// </summary>
    /// <param name="startingIndex">The starting row offset to begin evaluation.</param>
    /// <param name="columnName">The adapted data table column name.</param>
    /// <param name="regex">A compiled regular expression if available.</param>
    private void CheckFieldSpecification( Int32 startingIndex, string columnName, Regex regex )
    {
      // This single-pattern form uses the same offset-3 code. A null pattern means no row is
      // checked, and empty values pass unless the pattern rejects them.
      Int32 errCode = ( _AdaptedDataTable.Columns[ columnName ].Ordinal + 1 ) * 100 + 3;
      for ( int i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        if ( IsFieldInError( columnName, i ) )
        {
          continue;
        }

        // Perform field checks against the Regex for all records
        // Note that empty fields are flagged as SWIFT file errors.
        if ( regex != null )
        {
          if ( !regex.IsMatch( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ) ) )
          {
            _Results.Add( new ValidationResult( errCode, ValidationResultState.ERROR, columnName, i + 2,
                                                _AdaptedDataTable.Columns[ columnName ].Ordinal + 1,
                                                "The field value [" + _AdaptedDataTable.Rows[ i ][ columnName ] + "] does not meet the field specification.  Please check the field length and format." ) );
            // The bracketed value replaces the original, and the message quotes the value as it
            // was before wrapping.
            _AdaptedDataTable.Rows[ i ][ columnName ] = "<" + _AdaptedDataTable.Rows[ i ][ columnName ] + ">";
          }
        }
      }
    }

    /// <summary>
    /// This method checks the specification of all columns in the adapted DataTable originating from the 
    /// parsed Main Data File with the noted exceptions or caveats.
    /// Empty entries in the columns are treated as valid entries, unless the spec includes a default value. In that
    /// case, the column value is set to the default value.
    /// When there is a format condition, then the field is annotated with an error condition and skipped in subsequent processing.
    /// </summary>
    /// <param name="startingIndex">The starting row offset to begin evaluation.</param>
    /// <param name="columnName">The adapted data table column name.</param>
    /// <param name="length">A nullable integer length of the field.</param>
    /// <param name="regex">A compiled regular expression if available.</param>
    private void CheckFieldSpecification( Int32 startingIndex, string columnName, int? length, Regex regex )
    {
      // Codes are (ordinal + 1) * 100 plus 1 for a truncation warning and plus 2 for a format
      // error, so ordinal 2 gives 301 and 302.
      Int32 errCode = ( _AdaptedDataTable.Columns[ columnName ].Ordinal + 1 ) * 100;
      for ( int i = startingIndex; i < _AdaptedDataTable.Rows.Count; i++ )
      {
        if ( IsFieldInError( columnName, i ) )
        {
          continue;
        }

        // The value is saved before truncation so that the format error quotes what the file
        // contained.
        string originalFieldValue = _AdaptedDataTable.Rows[ i ][ columnName ].ToString();

        // Perform a length check against all records
        // Note that empty fields are flagged as SWIFT file errors.
        if ( length != null )
        {
          int fieldLength = (int)length;
          // Only longer values change: with length 5, "ABCDEFG" is cut to "ABCDE" with a warning,
          // while shorter or empty values are untouched. A null length skips this step.
          if ( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ).Length > fieldLength )
          {
            string truncatedValue = _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ).Substring( 0, fieldLength );
            _Results.Add( new ValidationResult( errCode + 1, ValidationResultState.WARNING, columnName, i + 2,
                                                _AdaptedDataTable.Columns[ columnName ].Ordinal + 1,
                                                "The field value [" + _AdaptedDataTable.Rows[ i ][ columnName ] + "] does not meet the field specification length of [" + fieldLength + "] and has been truncated to [" + truncatedValue + "]." ) );
            _AdaptedDataTable.Rows[ i ][ columnName ] = truncatedValue;
          }
        }

        // Perform field checks against the Regex for all records
        // Note that empty fields are flagged as SWIFT file errors.
        if ( regex != null )
        {
          // The pattern is tested against the truncated value, so truncation can turn a failing
          // value into a passing one or the reverse. A row can receive both the warning and the
          // error.
          if ( !regex.IsMatch( _AdaptedDataTable.Rows[ i ][ columnName ].ToString( ) ) )
          {
            _Results.Add( new ValidationResult( errCode + 2, ValidationResultState.ERROR, columnName, i + 2,
                                                _AdaptedDataTable.Columns[ columnName ].Ordinal + 1,
                                                "The field value [" + originalFieldValue + "] does not meet the field specification format." ) );
            // The bracketed value is the truncated one, while the error message quotes the
            // original.
            _AdaptedDataTable.Rows[ i ][ columnName ] = "<" + _AdaptedDataTable.Rows[ i ][ columnName ] + ">";
          }
        }
      }
    }

    /// <summary>
    /// This method checks the specification of all columns in the adapted DataTable originating from the 
    /// parsed Main Data File with the noted exceptions or caveats.
    /// Empty entries in the columns are treated as valid entries, unless the spec includes a default value. In that
    /// case, the column value is set to the default value.
    /// When there is a format condition, then the field is annotated with an error condition and skipped in subsequent processing.
    /// </summary>
    /// <param name="startingIndex">The starting row offset to begin evaluation.</param>
    /// <param name="columnName">The adapted data table column name.</param>
    /// <param name="enumType">The type of the enum acting as the drop-down list.</param>
    /// <param name="defaultEnum">Default enum value for empty field when provided, otherwise null to permit empty field value.</param>
    private void CheckFieldSpecification( Int32 startingIndex, string columnName, Type enumType, Enum defaultEnum )
    {
      // Forwards to the six-argument overload with 1.1f and null as its last two arguments, so
      // this form adds no checks of its own.
      CheckFieldSpecification( startingIndex, columnName, enumType, defaultEnum, 1.1f, null );
    }

    private void CheckFieldSpecification( Int32 startingIndex, string columnName, Type enumType )
    {
      CheckFieldSpecification( startingIndex, columnName, enumType, (System.Enum)null );
    }

    private void CheckFieldSpecification( Int32 startingIndex, string columnName, Type enumType, Enum defaultEnum, float similarity )
    {
      CheckFieldSpecification( startingIndex, columnName, enumType, defaultEnum, similarity, null );
    }

    #endregion Methods
  }
}
