/*
 * Represents one payee slip taken from a single row of the SWIFT table, keeping a reference to the
 * table and that row's index. The constructor reads each semicolon-separated value of the row's
 * IncomeType cell, either recognized or stored as Other together with its raw text. The amount
 * getters parse the slip's own row on each call, while TaxYear comes from row 0. Payee is not read
 * here; the owning CaForm592 assigns it.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    /// <summary>
    /// Primary implementation of ITaxForm.  Represents an instance of Ca Form 592B.
    /// </summary>
    public class CaForm592B : ICaForm592B
    {
        #region Member Variables
        // The ICaForm592B
        private DataTable _SwiftDataTable = new DataTable();
        // The Payees for this Ca Form 592
        private IAccount _Payee;
        // IncomeTypes for this ICaForm592B
        private List<Prinotra.Ixmedor.DataSource.IncomeType592B> _IncomeTypes = new List<Prinotra.Ixmedor.DataSource.IncomeType592B>();
        private OtherIncomeType _OtherIncomeType = null;
        // Swift File Row
        private int _Row;
        #endregion

        /// <summary>
        /// CaForm592B Constructor.
        /// </summary>
        /// <param name="dataTable">Row data from a SWIFT files</param>
        public CaForm592B(DataTable dataTable, int key)
        {
            this._SwiftDataTable = dataTable;
            _Row = key;

            // As in CaForm592, the text is split on semicolons, so "A;B" gives one entry each;
            // an entry that is not recognized becomes Other, and OtherIncomeType holds its text.
            string incomeTypeText = _SwiftDataTable.Rows[_Row][CaForm592.COL_SWIFT_INCOME_TYPE].ToString();
            if (incomeTypeText != String.Empty)
            {
                foreach (string incomeType in incomeTypeText.Split(';'))
                {
                    // Match is given Prinotra.Ixmedor.DataSource.IncomeType592B by full name, the
                    // same type the list holds.
                    if (Utilities.Enumeration.ANameableEnum.Match(typeof(Prinotra.Ixmedor.DataSource.IncomeType592B), incomeType, 1f) != null)
                    {
                        _IncomeTypes.Add(new Prinotra.Ixmedor.DataSource.IncomeType592B(incomeType));
                    }
                    else
                    {
                        _IncomeTypes.Add(new Prinotra.Ixmedor.DataSource.IncomeType592B(Prinotra.Ixmedor.DataSource.IncomeType592B.Values.Other));
                        this._OtherIncomeType = new OtherIncomeType(incomeType);
                    }
                }
            }
        }

        #region ITaxForm Members

        /// <summary>
        /// The TaxYear for this CaForm592B.
        /// </summary>
        public string TaxYear
        {
            // Read from row 0, not from the slip's row, so every slip in a table reports the
            // statement's tax year.
            get { return _SwiftDataTable.Rows[0][CaForm592.COL_SWIFT_TAX_YEAR].ToString(); }
            set { throw new NotImplementedException(); }
        }
        #endregion

        #region ICaForm592B Members
        /// <summary>
        /// The Payee for this CaForm592B.
        /// </summary>
        public IAccount Payee
        {
            get { return _Payee; }
            set { _Payee = value; }
        }
        /// <summary>
        /// The IncomeTypes for this CaForm592B.
        /// </summary>
        public List<Prinotra.Ixmedor.DataSource.IncomeType592B> IncomeTypes
        {
            get { return _IncomeTypes; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Add an IncomeType592B to this CaForm592B's IncomeTypes.
        /// </summary>
        /// <param name="incomeType592B">An IncomeType592B for this CaForm592B.</param>
        public void AddIncomeType(Prinotra.Ixmedor.DataSource.IncomeType592B incomeType592B)
        {
            _IncomeTypes.Add(incomeType592B);
        }
        /// <summary>
        /// The OtherIncomeType for this CaForm592B.
        /// </summary>
        public OtherIncomeType OtherIncomeType
        {
            get { return _OtherIncomeType; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The AmountSubjectToWithholding for this CaForm592B.
        /// </summary>
        public decimal AmountSubjectToWithholding
        {
            // Parsed with the current culture on every call; an empty cell makes decimal.Parse
            // throw FormatException.
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][CaForm592.COL_SWIFT_INCOME_SUBJECT_TO_WITHHOLDING].ToString()); }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The TaxWithheld for this Ca Form 592B.
        /// </summary>
        public decimal TaxWithheld
        {
            // Read from the slip's own row; for the first slip of a table this is the row after
            // the agent row.
            get { return decimal.Parse(_SwiftDataTable.Rows[_Row][CaForm592.COL_SWIFT_TOTAL_WITHHOLDING].ToString()); }
            set { throw new NotImplementedException(); }
        }
        #endregion

        /// <summary>
        /// Save the CaForm592B.
        /// </summary>
        #region public void Save()
        public void Save()
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Update the CaForm592B.
        /// </summary>
        #region public void Update()
        public void Update()
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Delete the CaForm592B.
        /// </summary>
        #region public void Delete()
        public void Delete()
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Clone the CaForm592B.
        /// </summary>
        #region public void Clone()
        public void Clone(IBusinessObject businessObject)
        {
            throw new NotImplementedException();
        }
        #endregion
    } // end CaForm592B
} // end Prinotra.Ixmedor.DataSource.External.Swift592
