/*
 * Tests how Reconciler compares a 592 form's figures with the tax-year balance stored for the
 * agent's ID number and type. Each test adapts a file whose agent ID is forced to AgentId, then
 * reconciles inside StoredAccount blocks so the database holds the wanted balance. A difference
 * beyond a dollar raises a message. Foreign totals are recomputed from the stored balance, and
 * wrong foreign amounts are corrected with warnings at fixed columns of agent row 2.
 */
using System.Data;
using Prinotra.Ixmedor.DataSource.External;
using Prinotra.Ixmedor.DataSource.External.Swift592;
using Xunit;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    public class ReconcilerTests
    {
        /// <summary>
        /// Every form's agent gets this ID, so the StoredAccount rows in each test can match it.
        /// </summary>
        private const string AgentId = "300000001";

        private Adaptor1023S _Adaptor = new Adaptor1023S();

        /// <summary>
        /// Adapts a 592 file whose agent has AgentId, with the agent row's cells changed as given
        /// (column name, value, ...), and reads its form.
        /// </summary>
        private CaForm592 Form(string file, params string[] agentCells)
        {
            DataTable table = TestData.Table(file);
            table.Rows[0][Adaptor1023S.COL_1023S_ID_NUMBER] = AgentId;
            // agentCells must come as name, value pairs, so its length is even.
            for (int i = 0; i < agentCells.Length; i += 2) table.Rows[0][agentCells[i]] = agentCells[i + 1];
            AdaptorResult adapted = _Adaptor.Adapt(table);
            // Only errors fail here: changed amounts may still leave adaptation warnings.
            Assert.Equal(0, adapted.ValidationResults.ErrorCount);
            return new DataTableBusinessObjectFactory(adapted.DataTable).Get<CaForm592>(0);
        }

        [Fact]
        public void DomesticCreditsBeyondTheStoredBalanceGiveAMessage()
        {
            CaForm592 form = Form("domestic592.csv");
            // The credits are 300.00 + 200.00 = 500.00, which is 50.00 away from the stored
            // 450.00. That gives one message quoting both amounts and one comment, while the
            // balance due stays 550.00.
            using (new StoredAccount(AgentId, "Fein", "2024", 450.00M))
            {
                ValidationResultCollection results = new Reconciler(form, _Adaptor).Reconcile().ValidationResults;

                Assert.Equal(1, results.MessageCount);
                Assert.Equal(1, results.CommentCount);
                Assert.Contains("$500.00", results.Result(0, 0, 0, ValidationResultState.MESSAGE).Message);
                Assert.Contains("$450.00", results.Result(0, 0, 0, ValidationResultState.MESSAGE).Message);
                Assert.Equal(550.00M, form.DomesticBalanceDue);
            }
        }

        [Fact]
        public void DomesticCreditsWithinADollarOfTheStoredBalanceGiveNoMessage()
        {
            CaForm592 form = Form("domestic592.csv");
            // 499.00 is within a dollar of the 500.00 credits, so no message is raised.
            using (new StoredAccount(AgentId, "Fein", "2024", 499.00M))
            {
                ValidationResultCollection results = new Reconciler(form, _Adaptor).Reconcile().ValidationResults;

                Assert.Equal(0, results.MessageCount);
                Assert.Equal(550.00M, form.DomesticBalanceDue);
            }
        }

        [Fact]
        public void AnAgentWithNoStoredAccountReconcilesAgainstZero()
        {
            CaForm592 form = Form("domestic592.csv");
            // Neither stored row matches the agent's ID number together with its FEIN type, so the
            // stored balance counts as zero.
            using (new StoredAccount(AgentId, "Ssn", "2024", 500.00M))
            using (new StoredAccount("300000002", "Fein", "2024", 500.00M))
            {
                ValidationResultCollection results = new Reconciler(form, _Adaptor).Reconcile().ValidationResults;

                Assert.Contains("our records of $0.00", results.Result(0, 0, 0, ValidationResultState.MESSAGE).Message);
            }
        }

        [Fact]
        public void ForeignFormTakesItsTotalPaymentsFromTheStoredBalance()
        {
            // Total payments become the stored 1,499.50. The overpayment is 1,499.50 − 350.00 =
            // 1,149.50, and the refund is 1,149.50 − 150.00 = 999.50. These half-dollar shifts
            // come without any warning.
            CaForm592 form = Form("foreign592.csv", "Foreign Overpayment", "1150", "Foreign Refund", "1000");
            using (new StoredAccount(AgentId, "Fein", "2024", 1499.50M))
            {
                ValidationResultCollection results = new Reconciler(form, _Adaptor).Reconcile().ValidationResults;

                Assert.Equal(0, results.MessageCount + results.WarningCount + results.CommentCount);
                Assert.Equal(1499.50M, form.ForeignTotalPayments);
                Assert.Equal(1149.50M, form.ForeignOverPayment);
                Assert.Equal(150.00M, form.ForeignCreditToNextYear);
                Assert.Equal(999.50M, form.ForeignRefund);
            }
        }

        /// <summary>
        /// Withholding is 350.00 and the credits 1,500.00 (1,000.00 prior payments and 500.00 prior
        /// year credit), unless priorPayments changes them.
        /// </summary>
        [Theory]
        // Payments below withholding: the balance due is corrected.
        [InlineData("200", "", "100", "", "", "", 200.00, 24, 2421, 150.00)]
        // Overpayment: stored balance beyond tolerance, and the overpayment corrected from it.
        [InlineData("1000", "500", "", "1150", "150", "1000", 1400.00, 25, 2521, 1050.00)]
        // Credit to next year above the overpayment is cut down to it.
        [InlineData("1000", "500", "", "1150", "1300", "", 1500.00, 26, 2621, 1150.00)]
        // Credit below the overpayment with no refund asked for takes the whole overpayment.
        [InlineData("1000", "500", "", "1150", "150", "", 1500.00, 26, 2622, 1150.00)]
        // Refund above and below overpayment minus credit.
        [InlineData("1000", "500", "", "1150", "150", "1100", 1500.00, 27, 2723, 1000.00)]
        [InlineData("1000", "500", "", "1150", "150", "900", 1500.00, 27, 2724, 1000.00)]
        public void ForeignAmountsAreCorrectedWithAWarning(string priorPayments, string priorYearCredit, string balanceDue,
            string overpayment, string credit, string refund, decimal stored, int column, int code, decimal corrected)
        {
            // Example, first case: prior payments of 200.00 against 350.00 withholding make the
            // balance due 150.00, so the submitted 100.00 is corrected at column 24.
            CaForm592 form = Form("foreign592.csv", "Prior Payments", priorPayments, "Foreign Prior Year Credit", priorYearCredit,
                "Foreign Balance Due", balanceDue, "Foreign Overpayment", overpayment, "Foreign Credit to Next Year", credit,
                "Foreign Refund", refund);
            using (new StoredAccount(AgentId, "Fein", "2024", stored))
            {
                ValidationResultCollection results = new Reconciler(form, _Adaptor).Reconcile().ValidationResults;

                Assert.NotNull(results.Result(2, column, code, ValidationResultState.WARNING));
                // Only the stored 1,400.00 differs from the 1,500.00 credits by more than a
                // dollar, so only that case raises a message.
                Assert.Equal(stored == 1400.00M ? 1 : 0, results.MessageCount);
                // The amount is taken from the column each case corrects: 24 balance due, 25
                // overpayment, 26 credit to next year and 27 refund.
                decimal? actual = column == 24 ? form.ForeignBalanceDue : column == 25 ? form.ForeignOverPayment
                    : column == 26 ? form.ForeignCreditToNextYear : form.ForeignRefund;
                Assert.Equal(corrected, actual);
            }
        }
    }
}
