/*
 * Tests that Adaptor1023S turns a parsed 592 file, domestic or foreign, into an adapted table plus
 * validation findings. The tests then read a CaForm592 from the agent row and CaForm592B slips
 * from the payee rows. Reconciler compares the form's figures with a tax-year balance stored in
 * the database by StoredAccount, and may correct amounts with warnings. Other tests damage a
 * header or cell and look the finding up with Result(row, column, code, state). In these tests the
 * header is row 1 and table.Rows[i] is reported as row i + 2.
 */
using System;
using System.Data;
using Prinotra.Ixmedor.DataSource.External;
using Prinotra.Ixmedor.DataSource.External.Swift592;
using Xunit;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    public class Form592Tests
    {
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so every test gets its own
        /// adaptor.
        /// </summary>
        private Adaptor1023S _Adaptor = new Adaptor1023S();

        [Fact]
        public void DomesticFileIsAdaptedReadAndReconciled()
        {
            AdaptorResult adapted = _Adaptor.Adapt(TestData.Table("domestic592.csv"));
            // The unchanged file must adapt with no errors or warnings.
            Assert.Equal(0, adapted.ValidationResults.ErrorCount + adapted.ValidationResults.WarningCount);

            // Key 0 is the agent row, which holds the form itself.
            CaForm592 form = new DataTableBusinessObjectFactory(adapted.DataTable).Get<CaForm592>(0);
            Assert.False(form.IsForeign);
            Assert.Equal("2024", form.TaxYear);
            Assert.Equal("2", form.DomesticQuarter);
            Assert.Equal("Acme Holdings Inc", form.WithholdAgent.Line1LastName);
            Assert.Equal(AccountIdType.Values.Fein, form.WithholdAgent.IdType.Value);
            // Both of the agent row's income types are read, in the order they appear.
            Assert.Equal(new Enum[] { IncomeType592.Values.IndependentContractor, IncomeType592.Values.Other },
                form.IncomeTypes.ConvertAll(type => type.Value));
            Assert.Equal(OtherIncomeType.Values.Entertainment, form.OtherIncomeType.Value);
            Assert.Equal(15000.00M, form.DomesticCaSourceIncome);
            Assert.Equal(1050.00M, form.DomesticTotalWithholding);
            Assert.Equal(300.00M, form.DomesticPriorPayments);
            Assert.Equal(200.00M, form.DomesticAllocated);
            // The count the form declares and the number of slip rows actually present both come
            // to 2.
            Assert.Equal(2, form.CaForm592B.ExpectedCount);
            Assert.Equal(2, form.CaForm592B.ActualCount);
            ICaForm592B second = form.CaForm592B[1];
            Assert.Equal("Roe Productions LLC", second.Payee.Line1LastName);
            Assert.Equal(AccountIdType.Values.Sosl, second.Payee.IdType.Value);
            Assert.Equal(Prinotra.Ixmedor.DataSource.IncomeType592B.Values.Other, second.IncomeTypes[0].Value);
            Assert.Equal(OtherIncomeType.Values.Entertainment, second.OtherIncomeType.Value);
            Assert.Equal(5000M, second.AmountSubjectToWithholding);
            Assert.Equal(350M, second.TaxWithheld);

            // A stored balance of 500.00 matches the credits of 300.00 prior payments plus 200.00
            // allocated, so no message is expected. The using block removes the stored row again
            // when it ends.
            using (new StoredAccount("123456789", "Fein", "2024", 500.00M))
            {
                AdaptorResult reconciled = new Reconciler(form, _Adaptor).Reconcile();
                Assert.Equal(0, reconciled.ValidationResults.MessageCount);
                // 1,050.00 withholding minus 300.00 prior payments minus 200.00 allocated leaves
                // 550.00.
                Assert.Equal(550.00M, form.DomesticBalanceDue);
            }
        }

        [Fact]
        public void ForeignFileIsAdaptedReadAndReconciled()
        {
            AdaptorResult adapted = _Adaptor.Adapt(TestData.Table("foreign592.csv"));
            Assert.Equal(0, adapted.ValidationResults.ErrorCount + adapted.ValidationResults.WarningCount);

            CaForm592 form = new DataTableBusinessObjectFactory(adapted.DataTable).Get<CaForm592>(0);
            Assert.True(form.IsForeign);
            // A foreign form has no quarter and no income types.
            Assert.Null(form.DomesticQuarter);
            Assert.Empty(form.IncomeTypes);
            Assert.Equal(new DateTime(2024, 12, 31), form.ForeignTaxYearEnd);
            Assert.Equal(350.00M, form.ForeignTotalWithholding);
            Assert.Equal(1150.00M, form.ForeignOverPayment);
            Assert.Equal(2, form.CaForm592B.ExpectedCount);
            Assert.Equal(2, form.CaForm592B.ActualCount);
            Assert.Equal(Prinotra.Ixmedor.DataSource.IncomeType592B.Values.ForeignPartner, form.CaForm592B[0].IncomeTypes[0].Value);
            Assert.Null(form.CaForm592B[0].Payee.State);
            Assert.Equal("Canada", form.CaForm592B[0].Payee.Country);

            using (new StoredAccount("987654321", "Fein", "2024", 1400.00M))
            {
                // The records lower total payments to 1,400.00: the submitted "$1,150.00"
                // overpayment and "$1,000.00" refund are corrected.
                ValidationResultCollection results = new Reconciler(form, _Adaptor).Reconcile().ValidationResults;
                // The two corrections come as warnings, and only one message is raised.
                Assert.Equal(1, results.MessageCount);
                Assert.Contains("[1,150.00]", results.Result(2, 25, 2521, ValidationResultState.WARNING).Message);
                Assert.Contains("[1,000.00]", results.Result(2, 27, 2723, ValidationResultState.WARNING).Message);
                // The overpayment is the stored 1,400.00 less 350.00 withholding, which gives
                // 1,050.00.
                Assert.Equal(1050.00M, form.ForeignOverPayment);
                // The refund is the corrected overpayment less the file's 150.00 credit to next
                // year: 1,050.00 − 150.00 = 900.00.
                Assert.Equal(900.00M, form.ForeignRefund);
            }
        }

        [Fact]
        public void HeaderMistakesGiveFileFindings()
        {
            DataTable renamed = TestData.Table("domestic592.csv");
            // Only the case of the name changes. The renamed header is still one error, reported
            // on header row 1 at column 4, so columns are counted from 1 here.
            renamed.Columns[3].ColumnName = "IDType";
            ValidationResultCollection results = _Adaptor.Adapt(renamed).ValidationResults;
            Assert.Equal(1, results.ErrorCount);
            Assert.NotNull(results.Result(1, 4, 493, ValidationResultState.ERROR));

            DataTable missing = TestData.Table("domestic592.csv");
            missing.Columns.RemoveAt(27);
            // A missing column is a whole-file finding at column 0, checked here without a state.
            Assert.NotNull(_Adaptor.Adapt(missing).ValidationResults.Result(1, 0, 90));
        }

        [Fact]
        public void BadCellIsReportedAndEmptied()
        {
            DataTable table = TestData.Table("domestic592.csv");
            // Rows[1] is the first payee row, reported as row 3. Besides the error, the bad value
            // is cleared to an empty string in the adapted table.
            table.Rows[1]["State"] = "ZZ";
            AdaptorResult adapted = _Adaptor.Adapt(table);

            Assert.NotNull(adapted.ValidationResults.Result(3, 13, 1304, ValidationResultState.ERROR));
            Assert.Equal("", adapted.DataTable.Rows[1]["State"]);
        }

        [Fact]
        public void PayeeRowsWithoutATaxYearAreReported()
        {
            DataTable table = TestData.Table("domestic592.csv");
            // Each payee row without a tax year gets its own error on its own row.
            table.Rows[1]["Tax Year"] = "";
            table.Rows[2]["Tax Year"] = "";
            ValidationResultCollection results = _Adaptor.Adapt(table).ValidationResults;

            Assert.NotNull(results.Result(3, 2, 212, ValidationResultState.ERROR));
            Assert.NotNull(results.Result(4, 2, 212, ValidationResultState.ERROR));
        }

        [Fact]
        public void SlipListsEachIncomeTypeOfItsRow()
        {
            // The edit is made on the adapted table, where the column is named "IncomeType" rather
            // than the raw "Income Type".
            DataTable adapted = _Adaptor.Adapt(TestData.Table("domestic592.csv")).DataTable;
            // A semicolon separates several types in one cell, and key 1 reads the slip from that
            // row.
            adapted.Rows[1]["IncomeType"] = "Independent Contractor;Trust";
            CaForm592B slip = new DataTableBusinessObjectFactory(adapted).Get<CaForm592B>(1);

            Assert.Equal(new Enum[] { Prinotra.Ixmedor.DataSource.IncomeType592B.Values.IndependentContractor, Prinotra.Ixmedor.DataSource.IncomeType592B.Values.Trust },
                slip.IncomeTypes.ConvertAll(type => type.Value));
        }

        [Fact]
        public void NearMissIncomeTypeIsCorrectedWithAWarning()
        {
            DataTable table = TestData.Table("domestic592.csv");
            // The misspelling is corrected with a warning rather than an error, and the first slip
            // reads the corrected type.
            table.Rows[1]["Income Type"] = "Independant Contractor";
            AdaptorResult adapted = _Adaptor.Adapt(table);

            Assert.Equal(0, adapted.ValidationResults.ErrorCount);
            Assert.NotNull(adapted.ValidationResults.Result(3, 18, 1806, ValidationResultState.WARNING));
            CaForm592 form = new DataTableBusinessObjectFactory(adapted.DataTable).Get<CaForm592>(0);
            Assert.Equal(Prinotra.Ixmedor.DataSource.IncomeType592B.Values.IndependentContractor, form.CaForm592B[0].IncomeTypes[0].Value);
        }
    }
}
