/*
 * Exposes one seller's withholding form as typed properties over a row of the shared table, while
 * the seller and spouse accounts are plain fields set by whoever builds it. Most getters look up a
 * column in this form's own row and convert its text, returning null for blank lookup-type and
 * closing date cells, 0 for a blank tax withheld, and throwing on a blank total sales price. Tax
 * year, exemption status, exemption type, trust type and ownership percentage are the seller row's
 * own values too.
 */
using System;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public class CaForm593B : ICaForm593B
    {
        public const string COL_SWIFT_TAX_YEAR = "TaxYear";
        public const string COL_SWIFT_PARCEL_NUMBER = "ParcelNumber";
        public const string COL_SWIFT_PARCEL_COUNTY = "ParcelCounty";
        public const string COL_SWIFT_PROPERTY_ADDRESS = "PropertyAddress";
        public const string COL_SWIFT_PROPERTY_CITY = "PropertyCity";
        public const string COL_SWIFT_ESCROW_NUMBER = "EscrowNumber";
        public const string COL_SWIFT_CLOSING_DATE = "ClosingDate";
        public const string COL_SWIFT_PAYMENT_TYPE = "PaymentType";
        public const string COL_SWIFT_WITHHOLDING_RATE = "WithholdingRate"; 
        public const string COL_SWIFT_AMOUNT_WITHHELD = "AmountWithheld";
        public const string COL_SWIFT_AMT_SHLDVE_BEEN_WITHHELD = "AmtShouldveBeenWithheld";

        public const string COL_SWIFT_EXEMPTION_STATUS = "Exemption Status";
        public const string COL_SWIFT_EXEMPTION_TYPE = "Exemption Type";
        public const string COL_SWIFT_TRUST_TYPE = "Seller Trust Type";
        public const string COL_SWIFT_TOTAL_SALES_PRICE = "Total Sales Price";
        public const string COL_SWIFT_OWNERSHIP_PERCENTAGE = "Ownership Percentage";
        
         
        private DataTable _SwiftDataTable;
        private int       _Row;
        
        /// <summary>
        /// These are not read from the table; they stay null until assigned, and Spouse may remain
        /// null for a seller without one.
        /// </summary>
        private IAccount _Seller;
        private IAccount _Spouse;

        public CaForm593B(DataTable dataTable, int key)
        {
            _SwiftDataTable = dataTable;
            _Row = key;
        }
        #region ICaForm593B Members
        public IAccount Seller
        {
            get { return _Seller; }
            set { _Seller = value; }
        }

        public IAccount Spouse
        {
            get { return _Spouse; }
            set { _Spouse = value; }
        }

        public string ParcelNumber
        {
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_PARCEL_NUMBER].ToString(); }
            set{ _SwiftDataTable.Rows[_Row][COL_SWIFT_PARCEL_NUMBER] = value; }
        }

        public CaCounty ParcelCounty
        {
            get
            {
                // The empty-string test also covers DBNull, whose text form is empty, so a blank
                // county cell yields null rather than a CaCounty built from empty text.
                if ( _SwiftDataTable.Rows[_Row][COL_SWIFT_PARCEL_COUNTY].ToString() == "" ||
                _SwiftDataTable.Rows[_Row][COL_SWIFT_PARCEL_COUNTY] == null)
                    return null;
                else
                {
                    return new CaCounty(_SwiftDataTable.Rows[_Row][COL_SWIFT_PARCEL_COUNTY].ToString());
                }
            }
            // The setter stores the CaCounty object itself in the cell; the getter later builds a
            // new one from that cell's text form.
            set{ _SwiftDataTable.Rows[_Row][COL_SWIFT_PARCEL_COUNTY] = value; }
        }

        public string PropertyAddress
        {
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_PROPERTY_ADDRESS].ToString(); }
            set{_SwiftDataTable.Rows[_Row][COL_SWIFT_PROPERTY_ADDRESS] = value;}
        }

        public string PropertyCity
        {
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_PROPERTY_CITY].ToString(); }
            set{_SwiftDataTable.Rows[_Row][COL_SWIFT_PROPERTY_CITY] = value;}
        }

        public string EscrowNumber
        {
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_ESCROW_NUMBER].ToString(); }
            set{_SwiftDataTable.Rows[_Row][COL_SWIFT_ESCROW_NUMBER] = value;}
        }

        public DateTime? ClosingDate
        {
            // A blank cell, allowed for a seller exempt in full, gives null; other text is parsed
            // under the current culture.
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_CLOSING_DATE].ToString() == "" ? (DateTime?)null : DateTime.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_CLOSING_DATE].ToString()); }
            set{_SwiftDataTable.Rows[_Row][COL_SWIFT_CLOSING_DATE] = value;}

        }

        public RePaymentType PaymentType
        {
            get
            {
                // Same blank-cell rule as ParcelCounty: a blank cell gives null; otherwise each
                // read builds a new RePaymentType from the cell text.
                if ( _SwiftDataTable.Rows[_Row][COL_SWIFT_PAYMENT_TYPE].ToString() == "" ||
                    _SwiftDataTable.Rows[_Row][COL_SWIFT_PAYMENT_TYPE] == null)
                    return null;
                else
                {
                    return new RePaymentType(_SwiftDataTable.Rows[_Row][COL_SWIFT_PAYMENT_TYPE].ToString());
                }
            }
            set{ _SwiftDataTable.Rows[_Row][COL_SWIFT_PAYMENT_TYPE] = value; }
        }

        public ReWithholdingRate WithholdingRate
        {
            get
            {
                // Blank cells give null here as well, and each read returns a fresh
                // ReWithholdingRate.
                if (_SwiftDataTable.Rows[_Row][COL_SWIFT_WITHHOLDING_RATE].ToString() == "" ||
                    _SwiftDataTable.Rows[_Row][COL_SWIFT_WITHHOLDING_RATE] == null)
                    return null;
                else
                {
                    return new ReWithholdingRate(_SwiftDataTable.Rows[_Row][COL_SWIFT_WITHHOLDING_RATE].ToString());
                }
            }
            set{ _SwiftDataTable.Rows[_Row][COL_SWIFT_WITHHOLDING_RATE] = value; }
        }

        public decimal TaxWithheld
        {
            // Reads the "AmountWithheld" column; a blank cell, as for a seller exempt in full, is 0.
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_AMOUNT_WITHHELD].ToString() == "" ? 0.00M : decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_AMOUNT_WITHHELD].ToString()); }
            set{ _SwiftDataTable.Rows[_Row][COL_SWIFT_AMOUNT_WITHHELD ] = value; }

        }
        #endregion

        public string TaxYear
        {
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_TAX_YEAR].ToString(); }
            set{_SwiftDataTable.Rows[_Row][COL_SWIFT_TAX_YEAR] = value;}
        }

        public string ExemptionStatus
        {
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_EXEMPTION_STATUS].ToString(); }
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_EXEMPTION_STATUS] = value; }
        }

        public string ExemptionType
        {
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_EXEMPTION_TYPE].ToString(); }
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_EXEMPTION_TYPE] = value; }
        }

        public string TrustType
        {
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_TRUST_TYPE].ToString(); }
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_TRUST_TYPE] = value; }
        }

        public decimal TotalSalesPrice
        {
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_SALES_PRICE].ToString()); }
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_TOTAL_SALES_PRICE] = value; }
        }

        public string OwnershipPercentage
        {
            // Stays text, so a blank cell returns an empty string.
            get{ return _SwiftDataTable.Rows[_Row][COL_SWIFT_OWNERSHIP_PERCENTAGE].ToString(); }
            set{ _SwiftDataTable.Rows[_Row][COL_SWIFT_OWNERSHIP_PERCENTAGE] = value; }
        }

        #region IBusinessObject Members

        /// <summary>
        /// Setters write straight to the table, and Seller and Spouse are held in fields, so
        /// nothing is pending; the body is empty.
        /// </summary>
        public void Update()
        {
            
        }

        public void Save()
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public void Clone(IBusinessObject businessObject)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
