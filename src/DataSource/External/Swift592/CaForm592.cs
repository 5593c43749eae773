/*
 * Turns the rows of one SWIFT DataTable into a withholding statement. Row 0 supplies the
 * statement-level columns: tax year, foreign flag, totals and expected slip count. The row at the
 * constructor's key supplies the withholding agent, and every later row becomes one CaForm592B
 * slip with its payee. Most getters re-read and parse row 0 on each call and branch on IsForeign,
 * so the domestic or the foreign set of amounts is returned and the other set reads as zero or
 * null. Setters for the amount columns write text back into row 0, so a later get parses the new
 * value. The nested ICaForm592Bs classes read and change ChildBs directly instead of keeping their
 * own list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    /// <summary>
    /// Primary implementation of ITaxForm.  Represents an instance of CA Form 592.
    /// </summary>
    public class CaForm592 : ICaForm592
    {
        /// <summary>
        /// Column names looked up in the SWIFT DataTable; CaForm592B reads its tax year, income
        /// types, income and withholding through the same constants.
        /// </summary>
        internal const string COL_SWIFT_TAX_YEAR = "TaxYear";
        internal const string COL_SWIFT_DOMESTIC_QUARTER = "DomesticQuarter";
        internal const string COL_SWIFT_INCOME_TYPE = "IncomeType";
        internal const string COL_SWIFT_INCOME_SUBJECT_TO_WITHHOLDING = "Income";
        internal const string COL_SWIFT_TOTAL_WITHHOLDING = "TotalWithholding";
        internal const string COL_SWIFT_PRIOR_PAYMENTS = "PriorPayments";
        internal const string COL_SWIFT_ALLOCATED_AMOUNT = "Allocated";
        internal const string COL_SWIFT_FOREIGN_PRIOR_YEAR_CREDIT = "ForeignPriorYearCredit";
        internal const string COL_SWIFT_FOREIGN_BALANCE_DUE = "ForeignBalanceDue";
        internal const string COL_SWIFT_FOREIGN_OVERPAYMENT = "ForeignOverPayment";
        internal const string COL_SWIFT_FOREIGN_CREDIT_TO_NEXT_YEAR = "ForeignCreditToNextYear";
        internal const string COL_SWIFT_FOREIGN_REFUND = "ForeignRefund";
        internal const string COL_SWIFT_FOREIGN_TAX_YEAR_END = "ForeignTaxYearEnd";
        internal const string COL_SWIFT_EXPECTED_NUMBER_OF_BS = "ExpectedNumberOfBs";
        internal const string COL_SWIFT_IS_FOREIGN = "IsForeign";

        #region Member Variables
        /// <summary>
        /// The constructor replaces this empty table with the caller's table and keeps a reference
        /// to it, so later edits to that table are seen by every getter.
        /// </summary>
        private DataTable _SwiftDataTable = new DataTable();
        // The WithholdAgent for this Ca Form 592
        private IAccount _WithholdAgent;
        // The CaForm592Bs for this Ca Form 592
        private List<ICaForm592B> _ChildBs = new List<ICaForm592B>();
        // IncomeTypes for this CaForm592
        private List<IncomeType592> _IncomeTypes = new List<IncomeType592>();
        /// <summary>
        /// Holds the raw text of an income type that Match did not recognize; it stays null when
        /// every entry matched or the form is foreign, and when several entries fail it holds only
        /// the last one.
        /// </summary>
        private OtherIncomeType _OtherIncomeType = null;
        //Domestic BalanceDue 
        private decimal _DomesticBalanceDue = 0.00M;
        // Swift File Row
        private int _Row;
        // BusinessObjectFactory
        private IBusinessObjectFactory _Swift592Factory;
        // CaForm592Bs for this instance of the CaForm592
        private CaForm592Bs _CaForm592Bs;
        /// <summary>
        /// Backing value for ForeignTotalPayments; unlike most amounts it is not stored in the
        /// table, and it starts at zero rather than null.
        /// </summary>
        private decimal? _ForeignTotalPayments = 0.00M;
        #endregion

        /// <summary>
        /// CaForm592 Constructor.
        /// </summary>
        /// <param name="dataTable">Row data from a SWIFT files</param>
        public CaForm592(DataTable dataTable, int key)
        {
            // The slip view holds only this form and reads ChildBs on every access, so it can be
            // created before any slips exist.
            this._CaForm592Bs = new CaForm592Bs(this);
            this._SwiftDataTable = dataTable;
            _Row = key;

            // If we're a CA592, parse the semi-colon delimited IncomeTypes
            if (!IsForeign)
            {
                // Income types come from the row at key, while IsForeign above reads row 0.
                string incomeTypeText = _SwiftDataTable.Rows[_Row][COL_SWIFT_INCOME_TYPE].ToString();
                if (incomeTypeText != String.Empty)
                {
                    // A semicolon list such as "A;B" yields two entries that are checked one by
                    // one; text with no semicolon gives a single entry.
                    string[] incomeTypes = incomeTypeText.Split(';');

                    for (int i = 0; i < incomeTypes.Length; i++)
                    {
                        // A non-null Match result counts as a recognized IncomeType592 name, and
                        // the text builds the value directly; otherwise the entry is recorded as
                        // Other and its text is kept in OtherIncomeType. For "A;B" with only A
                        // recognized, IncomeTypes ends as [A, Other] and OtherIncomeType holds B.
                        if (Utilities.Enumeration.ANameableEnum.Match(typeof(IncomeType592), incomeTypes[i], 1f) != null)
                        {
                            _IncomeTypes.Add(new IncomeType592(incomeTypes[i]));
                        }
                        else
                        {
                            _IncomeTypes.Add(new IncomeType592(IncomeType592.Values.Other));
                            this._OtherIncomeType = new OtherIncomeType(incomeTypes[i]);
                        }
                    }
                }
            }

            // The factory must exist before Initialize runs, because Initialize builds the agent,
            // the payees and the slips through it.
            _Swift592Factory = new DataTableBusinessObjectFactory(_SwiftDataTable);

            // The test uses the table's total row count. With two or more rows the agent and slips
            // are loaded; with one row WithholdAgent stays null and ChildBs stays empty.
            if (dataTable.Rows.Count > 1)
            {
                Initialize();
            }
            else
            {
                // No CaForm592Bs will be parsed due to the file being All Foreign or NonResident
            }
        }

        #region private void Initialize()
        /// <summary>
        /// Reads the withholding agent from the key row, then one payee and one slip from each
        /// later row up to the end of the table.
        /// </summary>
        private void Initialize()
        {
            _WithholdAgent = _Swift592Factory.Get<PrimaryAccount>(_Row);

            // After this step _Row points at the first slip row rather than at the agent row.
            _Row++;     //Reference CaForm592B to attach to 592

            // For a four-row table built with key 0, the agent comes from row 0, and rows 1 to 3
            // give three slips in table order.
            for (int i = _Row; i < _SwiftDataTable.Rows.Count; i++)
            {
                PrimaryAccount primaryAccountB = _Swift592Factory.Get<PrimaryAccount>(i);
                ICaForm592B caForm592B = _Swift592Factory.Get<CaForm592B>(i);
                // The slip and its payee are built separately from the same row; the payee is
                // attached here because the slip constructor does not set it.
                caForm592B.Payee = primaryAccountB;

                AddCaForm592B(caForm592B);
            }
        }
        #endregion

        #region ITaxForm Members

        /// <summary>
        /// The TaxYear for this CaForm592.
        /// </summary>
        public string TaxYear
        {
            // Always read from row 0, whatever key the form was built with.
            get { return _SwiftDataTable.Rows[0][COL_SWIFT_TAX_YEAR].ToString(); }
            set { throw new NotImplementedException(); }
        }
        #endregion

        #region ICaForm592 Members

        /// <summary>
        /// The DomesticQuarter for this CaForm592 
        /// </summary>
        public string DomesticQuarter
        {
            get
            {
                // Read on each call, so changing the IsForeign cell in row 0 switches every
                // domestic and foreign getter at once.
                if (IsForeign)
                {
                    // This field is null if the instance is a Foreign Ca592
                    return null;
                }
                return _SwiftDataTable.Rows[0][COL_SWIFT_DOMESTIC_QUARTER].ToString();
            }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The WithholdAgent for this CaForm592.
        /// </summary>
        public IAccount WithholdAgent
        {
            get { return _WithholdAgent; }
            set { _WithholdAgent = value; }
        }
        /// <summary>
        /// The IncomeTypes for this CaForm592.
        /// </summary>
        public List<IncomeType592> IncomeTypes
        {
            get { return _IncomeTypes; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Add an IncomeType592 to this CaForm592's IncomeTypes.
        /// </summary>
        /// <param name="incomeType592">An IncomeType592 for this CaForm592.</param>
        public void AddIncomeType(IncomeType592 incomeType592)
        {
            _IncomeTypes.Add(incomeType592);
        }
        /// <summary>
        /// The OtherIncomeType for this CaForm592.
        /// </summary>
        public OtherIncomeType OtherIncomeType
        {
            get { return _OtherIncomeType; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The ExpectedCaForm592Bs for this CaForm592.
        /// </summary>
        public int ExpectedCaForm592Bs
        {
            get
            {
                // Both branches read the same ExpectedNumberOfBs column, and IsForeign only
                // decides which property is asked; ?? 0 turns a null into zero. int.Parse throws
                // FormatException if the cell is empty or not a whole number.
                return (this.IsForeign ? this.ForeignExpectedNumberOfBs : this.DomesticExpectedNumberOfBs) ?? 0;
            }
        }
        /// <summary>
        /// The DomesticExpectedNumberOfBs for this CaForm592 
        /// </summary>
        public int? DomesticExpectedNumberOfBs
        {
            // This field is null if the instance is a Foreign Ca592
            get { return IsForeign ? (int?)null : int.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_EXPECTED_NUMBER_OF_BS].ToString()); }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The DomesticCaSourceIncome for this CaForm592 
        /// </summary>
        public decimal DomesticCaSourceIncome
        {
            // decimal.Parse uses the current culture, so the cell text must match its number
            // format; a foreign form returns 0.00 without reading the cell.
            get { return IsForeign ? 0.00M : decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_INCOME_SUBJECT_TO_WITHHOLDING].ToString()); }
            // The setter writes even when the form is foreign, in which case the getter still
            // reports 0.00.
            set { _SwiftDataTable.Rows[0][COL_SWIFT_INCOME_SUBJECT_TO_WITHHOLDING] = value.ToString(); }
        }
        /// <summary>
        /// The DomesticTotalWithholding for this CaForm592 
        /// </summary>
        public decimal DomesticTotalWithholding
        {
            get { return IsForeign ? 0.00M : decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_TOTAL_WITHHOLDING].ToString()); }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_TOTAL_WITHHOLDING] = value.ToString(); }
        }
        /// <summary>
        /// The DomesticPriorPayments for this CaForm592 
        /// </summary>
        public decimal DomesticPriorPayments
        {
            get { return IsForeign ? 0.00M : decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_PRIOR_PAYMENTS].ToString()); }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_PRIOR_PAYMENTS] = value.ToString(); }
        }
        /// <summary>
        /// The DomesticBalanceDue for this Ca Form 592.
        /// </summary>
        public decimal DomesticBalanceDue
        {
            // Not kept in the table; DomesticReconciler's BalanceDue state sets it, and a foreign
            // form always reports 0.00 whatever was set.
            get { return IsForeign ? 0.00M : _DomesticBalanceDue; }
            set { _DomesticBalanceDue = value; }
        }
        /// <summary>
        /// The DomesticAllocated for this CaForm592 
        /// </summary>
        public decimal DomesticAllocated
        {
            get { return IsForeign ? 0.00M : decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_ALLOCATED_AMOUNT].ToString()); }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_ALLOCATED_AMOUNT] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignExpectedNumberOfBs for this CaForm592 
        /// </summary>
        public int? ForeignExpectedNumberOfBs
        {
            // This field is null if the instance is a Domestic Ca592 
            get { return this.IsForeign ? int.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_EXPECTED_NUMBER_OF_BS].ToString()) : (int?)null; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The ForeignNonCorporateWithholding for this CaForm592 
        /// </summary>
        public decimal ForeignNonCorporateWithholding
        {
            // The three split foreign withholding amounts always read 0.00; only
            // ForeignTotalWithholding comes from the table.
            get { return 0.00M; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The ForeignCorporateWithholding for this CaForm592 
        /// </summary>
        public decimal? ForeignCorporateWithholding
        {
            get { return 0.00M; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The ForeignBankWithholding for this CaForm592 
        /// </summary>
        public decimal? ForeignBankWithholding
        {
            get { return 0.00M; }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// The ForeignTotalWithholding for this CaForm592 
        /// </summary>
        public decimal? ForeignTotalWithholding
        {
            // ForeignTotalWithholding and DomesticTotalWithholding share the TotalWithholding
            // column, as the prior-payment and allocated pairs share theirs, so setting either
            // property changes what the other reads once the flag selects it.
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_TOTAL_WITHHOLDING].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_TOTAL_WITHHOLDING] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignPriorPayments for this CaForm592 
        /// </summary>
        public decimal? ForeignPriorPayments
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_PRIOR_PAYMENTS].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_PRIOR_PAYMENTS] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignPriorYearCredit for this CaForm592 
        /// </summary>
        public decimal? ForeignPriorYearCredit
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_PRIOR_YEAR_CREDIT].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_PRIOR_YEAR_CREDIT] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignTotalPayments for this CaForm592 
        /// </summary>
        public decimal? ForeignTotalPayments
        {
            // Returned only for a foreign form; a domestic form reads 0.00 even after a set.
            get { return this.IsForeign ? _ForeignTotalPayments : 0.00M; }
            set { _ForeignTotalPayments = value; }
        }
        /// <summary>
        /// The ForeignBalanceDue for this CaForm592 
        /// </summary>
        public decimal? ForeignBalanceDue
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_BALANCE_DUE].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_BALANCE_DUE] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignAllocated for this CaForm592 
        /// </summary>
        public decimal? ForeignAllocated
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_ALLOCATED_AMOUNT].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_ALLOCATED_AMOUNT] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignOverPayment for this CaForm592 
        /// </summary>
        public decimal? ForeignOverPayment
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_OVERPAYMENT].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_OVERPAYMENT] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignCreditToNextYear for this CaForm592 
        /// </summary>
        public decimal? ForeignCreditToNextYear
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_CREDIT_TO_NEXT_YEAR].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_CREDIT_TO_NEXT_YEAR] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignRefund for this CaForm592 
        /// </summary>
        public decimal? ForeignRefund
        {
            get { return this.IsForeign ? decimal.Parse(_SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_REFUND].ToString()) : 0.00M; }
            set { _SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_REFUND] = value.ToString(); }
        }
        /// <summary>
        /// The ForeignTaxYearEnd for this CaForm592 
        /// </summary>
        public DateTime? ForeignTaxYearEnd
        {
            // This field is null if the instance is a Domestic Ca592 
            get
            {
                if (IsForeign)
                {
                    //mm/dd/yyyy
                    string foreignTaxYearEnd = _SwiftDataTable.Rows[0][COL_SWIFT_FOREIGN_TAX_YEAR_END].ToString();
                    // The cell is expected as month/day/year with slashes, and parts [2], [0] and
                    // [1] become year, month and day. Missing parts throw
                    // IndexOutOfRangeException, and numbers outside the calendar make the DateTime
                    // constructor throw ArgumentOutOfRangeException.
                    return new DateTime(int.Parse(foreignTaxYearEnd.Split('/')[2]), int.Parse(foreignTaxYearEnd.Split('/')[0]), int.Parse(foreignTaxYearEnd.Split('/')[1]));
                }
                return null;
            }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// All foreign will be "Y" meaning it has no tax form 592B's
        /// </summary>
        public string AllForeign
        {
            get { return _SwiftDataTable.Rows[0][COL_SWIFT_IS_FOREIGN].ToString(); }
            set { throw new NotImplementedException(); }
        }
        /// <summary>
        /// A Boolean value indicating whether the IsForeign.
        /// </summary>
        public bool IsForeign
        {
            get
            {
                // Only the exact text "Y" marks a foreign form; "y", " Y" or an empty cell all
                // read as domestic.
                if (_SwiftDataTable.Rows[0][COL_SWIFT_IS_FOREIGN].ToString() == "Y")
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// The CaForm592Bs for this CaForm592.
        /// </summary>
        public ICaForm592Bs CaForm592B
        {
            // Returns the CaForm592Bs view created in the constructor, which indexes and counts
            // ChildBs.
            get { return this._CaForm592Bs; }
        }
        /// <summary>
        /// The ChildBs for this Ca Form 592.
        /// </summary>
        public List<ICaForm592B> ChildBs
        {
            get
            {
                // The list itself is returned, so a caller that adds to it changes this form's
                // slips directly; a list set through the setter is also what the slip view reads
                // from then on.
                return _ChildBs;
            }
            set
            {
                _ChildBs = value;
            }
        }
        /// <summary>
        /// Add an ICaForm592B to this CaForm592's ChildBs.
        /// </summary>
        /// <param name="iCaForm592B">An ICaForm592B for this ICaForm592.</param>
        public void AddCaForm592B(ICaForm592B iCaForm592B)
        {
            // No check for null or duplicates; a slip added twice is counted twice by ActualCount.
            _ChildBs.Add(iCaForm592B);
        }
        #endregion

        /// <summary>
        /// Save the CaForm592.
        /// </summary>
        #region public void Save()
        public void Save()
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Update the CaForm592.
        /// </summary>
        #region public void Update()
        public void Update()
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Delete the CaForm592.
        /// </summary>
        #region public void Delete()
        public void Delete()
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Clone the CaForm592.
        /// </summary>
        #region public void Clone()
        public void Clone(IBusinessObject businessObject)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Implementation of ICaForm592Bs

        /// <summary>
        /// Wraps a CaForm592 and passes indexing, adding and counting through to its ChildBs;
        /// ExpectedCount is read from the foreign or the domestic expected-count property.
        /// </summary>
        public class _Bs : ICaForm592Bs
        {
            private CaForm592 _CaForm592;

            internal _Bs(CaForm592 caForm592)
            {
                _CaForm592 = caForm592;
            }

            public ICaForm592B this[int Index]
            {
                // An index outside ChildBs throws ArgumentOutOfRangeException from List<T>.
                get { return this._CaForm592.ChildBs[Index]; }
            }

            public void Add(ICaForm592B iCaForm592B)
            {
                _CaForm592.AddCaForm592B(iCaForm592B);
            }

            public int ActualCount
            {
                get { return _CaForm592.ChildBs.Count; }
            }

            public int ExpectedCount
            {
                get
                {
                    return (_CaForm592.IsForeign ? _CaForm592.ForeignExpectedNumberOfBs : _CaForm592.DomesticExpectedNumberOfBs) ?? 0;
                }
                set
                {
                    if (_CaForm592.IsForeign)
                    {
                        _CaForm592.ForeignExpectedNumberOfBs = value;
                    }
                    else
                    {
                        _CaForm592.DomesticExpectedNumberOfBs = value;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Same pass-through as _Bs; this is the type the form creates for its CaForm592B property.
        /// Indexing, Add and ActualCount all go through ChildBs, so they always agree with the
        /// form's current list.
        /// </summary>
        public class CaForm592Bs : ICaForm592Bs
        {
            private CaForm592 _CaForm592;

            internal CaForm592Bs(CaForm592 caForm592)
            {
                _CaForm592 = caForm592;
            }

            public ICaForm592B this[int Index]
            {
                get { return this._CaForm592.ChildBs[Index]; }
            }

            public void Add(ICaForm592B iCaForm592B)
            {
                _CaForm592.AddCaForm592B(iCaForm592B);
            }

            public int ActualCount
            {
                // The number of slips loaded or added, which can be compared with ExpectedCount to
                // see whether the file held as many slips as row 0 declared.
                get { return _CaForm592.ChildBs.Count; }
            }

            public int ExpectedCount
            {
                get
                {
                    return (_CaForm592.IsForeign ? _CaForm592.ForeignExpectedNumberOfBs : _CaForm592.DomesticExpectedNumberOfBs) ?? 0;
                }
                set
                {
                    if (_CaForm592.IsForeign)
                    {
                        _CaForm592.ForeignExpectedNumberOfBs = value;
                    }
                    else
                    {
                        _CaForm592.DomesticExpectedNumberOfBs = value;
                    }
                }
            }
        }
    } //end CaForm592
} // end Prinotra.Ixmedor.DataSource.External.Swift592
