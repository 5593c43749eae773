/*
 * Builds a top-level withholding form from an imported table. The row at the given key describes
 * the withholding agent, and every later row describes one seller with an optional spouse and that
 * seller's form details. When the table has more than one row, the constructor walks the rows once
 * through a factory that shares the table. Only the tax year is read live from the table; the
 * closing date parts, totals and expected count live in fields and start at their defaults. Two
 * nested wrappers expose the child list by calling back into the owning form.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Prinotra.Ixmedor.DataSource.External.Swift593B
{
    public class CaForm593 : ICaForm593
    {
        public const string COL_SWIFT_TAX_YEAR = "TaxYear";

        private IAccount _WithholdAgent;
        private int _NumberOfAttached593Bs;
        private int? _ClosingMonth;
        private int? _ClosingYear;

        private decimal _TotalWithholding;
        private decimal _Interest;
        private decimal _BalanceDue;
        private int _Row;
        
        private IBusinessObjectFactory _Swift593BFactory;

        private CaForm593Bs _CaForm593Bs;
        
        /// <summary>
        /// Backing list for every child form; the nested collections and AddCaForm593B all go
        /// through it, so an item added either way appears in both.
        /// </summary>
        private List<ICaForm593B> _ChildBs = new List<ICaForm593B>();
        private DataTable        _SwiftDataTable = new DataTable();

        public CaForm593(DataTable dataTable, int key)
        {   
            // The wrapper only keeps a reference to this form, so it sees the list that
            // ProcessData fills later.
            _CaForm593Bs                 = new CaForm593Bs(this);
            _SwiftDataTable             = dataTable;
            _Row                        = key;
            
            // The factory gets the same table instance, so the objects it builds read the rows
            // this form walks.
            _Swift593BFactory           = new DataTableBusinessObjectFactory(_SwiftDataTable);
            // With a single row there is no processing: WithholdAgent stays null and ChildBs stays
            // empty.
            if ( dataTable.Rows.Count > 1 )
                ProcessData();
        }

        #region ICaForm593 Members
        /// <summary>
        /// The property <see cref="WithholdAgent"/> represents the Withholding Agent
        /// </summary>
        /// <value>A IAccount object that represents the withholding agent</value>
        /// <remarks>
        /// This object represents the data fields for the withholding agent on the
        /// web site. This object is contained in the CaForm593 business object.
        /// </remarks>
        public IAccount WithholdAgent
        {
            get { return _WithholdAgent; }
            set { _WithholdAgent = value; }
        }

        public string TaxYear
        {
            // Reads the row held in _Row; after ProcessData has run, that is the row after the
            // key, not the agent row.
            get { return _SwiftDataTable.Rows[_Row][COL_SWIFT_TAX_YEAR].ToString(); }
            set { _SwiftDataTable.Rows[_Row][COL_SWIFT_TAX_YEAR] = value; }
        }

        public int? ClosingMonth
        {
            get{ return _ClosingMonth; }
            set{ _ClosingMonth = value; }
        }

        public int? ClosingYear
        {
            get{ return _ClosingYear; }
            set{ _ClosingYear = value; }
        }

        public int ExpectedCaForm593Bs
        {
            get{ return _NumberOfAttached593Bs; }
            set{ _NumberOfAttached593Bs = value; }
        }

        /// <summary>
        /// The property <see cref="TotalWithholding"/> represents the total withholding on the 593L
        /// </summary>
        /// <value>A decimal that represents the total witholding</value>
        public decimal TotalWithholding
        {
            get{ return _TotalWithholding; }
            set{ _TotalWithholding = value; }
        }

        /// <summary>
        /// The property <see cref="Interest"/> represents the interest on the 593L
        /// </summary>
        /// <value>A decimal that represents the late payment interest</value>
        public decimal Interest
        {
            get{ return _Interest; }
            set{ _Interest = value; }
        }

        /// <summary>
        /// The property <see cref="BalanceDue"/> represents the amount due on the 593L
        /// </summary>
        /// <value>A decimal that represents the balanced due including late payment interest</value>
        public decimal BalanceDue
        {
            get{ return _BalanceDue; }
            set{ _BalanceDue = value; }
        }

        /// <summary>
        /// Replacing the list here also changes what the nested collections see, because they fetch
        /// ChildBs on every call.
        /// </summary>
        public List<ICaForm593B> ChildBs
        {
            get{ return _ChildBs; }
            set{ _ChildBs = value; }
        }
        public ICaForm593Bs CaForm593B
        {
            get { return _CaForm593Bs; }
        }
        public void AddCaForm593B(ICaForm593B iCaForm593B)
        {
            _ChildBs.Add(iCaForm593B);
        }
        #endregion

        #region IBusinessObject Members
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

        #region Private Functions
        private void ProcessData()
        {
            // The agent comes from the key row itself, before the index moves on.
            _WithholdAgent = _Swift593BFactory.Get<PrimaryAccount>(_Row);

            // This increment is permanent, so TaxYear and any later use of _Row see the advanced
            // value.
            _Row++;
            // Every remaining row becomes one child form in row order; with a key of 0 and 4 rows,
            // rows 1 to 3 yield three children.
            for (int i = _Row; i < _SwiftDataTable.Rows.Count; i++)
            {
                PrimaryAccount primary = _Swift593BFactory.Get<PrimaryAccount>(i);
                Spouse spouse = _Swift593BFactory.Get<Spouse>(i);
                ICaForm593B iCaForm593B = _Swift593BFactory.Get<CaForm593B>(i);

                // The factory always returns a Spouse for the row; one that fails the check is
                // replaced by null, so the child carries no spouse instead of an empty one.
                if (!SpouseIsValid(spouse))
                    spouse = null;
                iCaForm593B.Seller = primary;
                iCaForm593B.Spouse = spouse; // this is OK; Spouse can be <null>
                AddCaForm593B(iCaForm593B);
            }
        }

        private static bool SpouseIsValid(Spouse spouse)
        {
            if (spouse.IndividualOrOther == "O"
                || ((spouse.Line1LastName == string.Empty
                     || spouse.Line1LastName == null)
                    && (spouse.Line2FirstName == string.Empty
                        || spouse.Line2FirstName == null)))
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// The <see cref="_Bs"/> denotes a forms containment by the <see cref="ICaForm593"/>
        /// </summary>
        public class _Bs : ICaForm593Bs
        {
            /// <summary>
            /// Holds the owning form; every member reads or writes through it, so this wrapper
            /// keeps no list of its own.
            /// </summary>
            private CaForm593 _CaForm593;

            internal _Bs(CaForm593 caForm593)
            {
                _CaForm593 = caForm593;
            }

            /// <summary>
            /// Index is zero-based over ChildBs in insertion order; an index outside 0 to
            /// ActualCount minus 1 makes the list throw ArgumentOutOfRangeException.
            /// </summary>
            public ICaForm593B this[int Index]
            {
                get { return _CaForm593.ChildBs[Index]; }
            }

            public void Add(ICaForm593B iCaForm593B)
            {
                _CaForm593.AddCaForm593B(iCaForm593B);
            }

            public int ActualCount
            {
                get { return _CaForm593.ChildBs.Count; }
            }

            public int ExpectedCount
            {
                // Maps to the form's ExpectedCaForm593Bs field, which is set independently and can
                // differ from ActualCount.
                get { return _CaForm593.ExpectedCaForm593Bs; }
                set { _CaForm593.ExpectedCaForm593Bs = value; }

            }
        }
        /// <summary>
        /// The <see cref="CaForm593Bs"/> denotes a forms containment by the <see cref="ICaForm593"/>
        /// </summary>
        public class CaForm593Bs : ICaForm593Bs
        {
            /// <summary>
            /// Same pattern as _Bs: a view over the owning form's ChildBs, not a separate store.
            /// </summary>
            private CaForm593 _CaForm593;

            internal CaForm593Bs(CaForm593 caForm593)
            {
                _CaForm593 = caForm593;
            }
            /// <summary>
            /// An indexed property to get a specific <see cref="ICaForm593B"/>
            /// </summary>
            public ICaForm593B this[int Index]
            {
                get { return _CaForm593.ChildBs[Index]; }
            }
            /// <summary>
            /// Add a <see cref="ICaForm593B"/> to the <see cref="ICaForm593Bs"/>
            /// </summary>
            public void Add(ICaForm593B iCaForm593B)
            {
                _CaForm593.AddCaForm593B(iCaForm593B);
            }
            /// <summary>
            /// The number of <see cref="ICaForm593B"/> in the collection
            /// </summary>
            public int ActualCount
            {
                get { return _CaForm593.ChildBs.Count; }
            }
            /// <summary>
            /// The reported number of <see cref="ICaForm593Bs"/> on the top sheet,
            /// which may be different from the ActualCount.
            /// </summary>
            public int ExpectedCount
            {
                get { return _CaForm593.ExpectedCaForm593Bs; }
                set { _CaForm593.ExpectedCaForm593Bs = value; }

            }
        }
    }
}
