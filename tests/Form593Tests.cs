/*
 * Tests that Adaptor1023R adapts two 593 layouts: the older c593.csv and the layout from 2020,
 * com593.csv. The Form helper requires a clean adapt and then reads the CaForm593 from row 0, with
 * one CaForm593B per seller row. The adaptor's BalanceDue is read after each Adapt call.
 * BuyerAccount and Computation are built straight from the adapted table and a row index. Cell
 * edits check basis arithmetic, exemptions, transaction types, spouse findings, the column count
 * and the correction of a county name.
 */
using System;
using System.Data;
using Prinotra.Ixmedor.DataSource.External;
using Prinotra.Ixmedor.DataSource.External.Swift593B;
using Xunit;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    public class Form593Tests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so BalanceDue read from this adaptor always
        /// comes from the same test's Adapt call.
        /// </summary>
        private Adaptor1023R _Adaptor = new Adaptor1023R();

        /// <summary>
        /// The helper fails the test on any error or warning, then reads the form from the agent
        /// row, key 0.
        /// </summary>
        private CaForm593 Form(AdaptorResult adapted)
        {
            Assert.Equal(0, adapted.ValidationResults.ErrorCount + adapted.ValidationResults.WarningCount);
            return new DataTableBusinessObjectFactory(adapted.DataTable).Get<CaForm593>(0);
        }

        [Fact]
        public void OlderLayoutFileIsAdaptedAndRead()
        {
            CaForm593 form = Form(_Adaptor.Adapt(TestData.Table("c593.csv")));

            Assert.Equal("2019", form.TaxYear);
            Assert.Equal("Golden Escrow Inc", form.WithholdAgent.Line1LastName);
            Assert.Equal(2, form.CaForm593B.ActualCount);
            CaForm593B first = (CaForm593B)form.CaForm593B[0];
            Assert.Equal("2019", first.TaxYear);
            Assert.Equal("Doe", first.Seller.Line1LastName);
            Assert.Equal("John", first.Spouse.Line2FirstName);
            Assert.Equal("123-456-78", first.ParcelNumber);
            Assert.Equal(CaCounty.Values.LosAngeles, first.ParcelCounty.Value);
            Assert.Equal("Santa Monica", first.PropertyCity);
            Assert.Equal(RePaymentType.Values.SalePrice, first.PaymentType.Value);
            Assert.Equal(new DateTime(2019, 6, 15), first.ClosingDate);
            Assert.Equal(1500.00M, first.TaxWithheld);
            ICaForm593B second = form.CaForm593B[1];
            // The second seller has no spouse columns filled, so Spouse is null rather than an
            // empty account.
            Assert.Null(second.Spouse);
            Assert.Equal(RePaymentType.Values.Installment, second.PaymentType.Value);
            Assert.Equal(ReWithholdingRate.Values.IndividualsAndNonCaPartnerships2015, second.WithholdingRate.Value);
            Assert.Equal(3960.00M, _Adaptor.BalanceDue);
        }

        [Fact]
        public void LayoutFrom2020IsAdaptedAndRead()
        {
            AdaptorResult adapted = _Adaptor.Adapt(TestData.Table("com593.csv"));
            CaForm593 form = Form(adapted);

            Assert.Equal("REEP", ((PrimaryAccount)form.WithholdAgent).RemitterEntityType);
            CaForm593B first = (CaForm593B)form.CaForm593B[0];
            Assert.Equal("2024", first.TaxYear);
            Assert.Equal("None", first.ExemptionStatus);
            Assert.Equal("100", first.OwnershipPercentage);
            Assert.Equal("John", first.Spouse.Line2FirstName);
            // An empty parcel number reads as an empty string, while the empty county reads as
            // null.
            Assert.Equal("", first.ParcelNumber);
            Assert.Null(first.ParcelCounty);
            Assert.Equal("12 Ocean Ave", first.PropertyAddress);
            Assert.Equal(ReWithholdingRate.Values.IndividualsAndNonCaPartnerships2015, first.WithholdingRate.Value);
            Assert.Equal(new DateTime(2024, 3, 15), first.ClosingDate);
            Assert.Equal(15375.00M, first.TaxWithheld);
            CaForm593B second = (CaForm593B)form.CaForm593B[1];
            Assert.Null(second.Spouse);
            Assert.Equal(ReWithholdingRate.Values.TotalSalesPrice, second.WithholdingRate.Value);
            // This total is the sum of the sellers' withheld amounts: 15,375.00 for the first
            // seller plus 26,640.00 for the second.
            Assert.Equal(42015.00M, _Adaptor.BalanceDue);

            // Row 1 is the first seller row, and the buyer fields are read from it directly.
            BuyerAccount buyer = new BuyerAccount(adapted.DataTable, 1);
            Assert.Equal("Buyer", buyer.BuyerLastName);
            Assert.Equal(AccountIdType.Values.Ssn, buyer.BuyerIdType.Value);
            Assert.Equal(AccountUsState.Values.CA, buyer.BuyerState.Value);
            // A gain withheld at the total sales price rate gives no alternative amount.
            Computation computation = new Computation(adapted.DataTable, 2);
            Assert.Equal(150000.00M, computation.EstimatedGainLoss);
            Assert.Equal(0.00M, computation.AltWHCalcAmt);
        }

        [Fact]
        public void BasisLinesAreComputedForASellerRow()
        {
            // Row 1 is the first seller. The tentative basis of 287,000.00 plus 53,000.00 of
            // increases gives 340,000.00. The gain is 470,000.00 − 345,000.00 = 125,000.00.
            // 15,375.00 is 12.3% of that gain, and it equals the first seller's TaxWithheld.
            Computation computation = new Computation(_Adaptor.Adapt(TestData.Table("com593.csv")).DataTable, 1);

            Assert.Equal(470000.00M, computation.AmtRealized);
            Assert.Equal(13000.00M, computation.TotalDecreases);
            Assert.Equal(287000.00M, computation.TentativeBasis);
            Assert.Equal(53000.00M, computation.TotalIncreasesToBasis);
            Assert.Equal(340000.00M, computation.AdjustedBasis);
            Assert.Equal(345000.00M, computation.TotalBasis);
            Assert.Equal(125000.00M, computation.EstimatedGainLoss);
            Assert.Equal(15375.00M, computation.AltWHCalcAmt);
        }

        [Fact]
        public void AlternativeAmountIsZeroForALoss()
        {
            DataTable table = TestData.Table("com593.csv");
            table.Rows[1]["Total Sales Price"] = "300000.00";
            Computation computation = new Computation(_Adaptor.Adapt(table).DataTable, 1);

            // The lower price turns the gain into a loss, and the alternative amount stops at 0.00
            // rather than going negative.
            Assert.Equal(-75000.00M, computation.EstimatedGainLoss);
            Assert.Equal(0.00M, computation.AltWHCalcAmt);
        }

        [Fact]
        public void SellerExemptInFullIsRead()
        {
            DataTable table = TestData.Table("com593.csv");
            // A full exemption with no withheld amount and no closing date is still a clean file.
            table.Rows[2]["Exemption Status"] = "Full";
            table.Rows[2]["Exemption Type"] = "PrincipalResidence";
            table.Rows[2]["Amount Withheld"] = "";
            table.Rows[2]["Closing Date"] = "";
            CaForm593 form = Form(_Adaptor.Adapt(table));

            Assert.Null(form.CaForm593B[1].ClosingDate);
            Assert.Equal(0.00M, form.CaForm593B[1].TaxWithheld);
            // The exempt seller adds 0.00, so only the first seller's 15,375.00 remains of the
            // unchanged file's 42,015.00.
            Assert.Equal(15375.00M, _Adaptor.BalanceDue);
        }

        [Fact]
        public void CashPoorIsRejectedOnItsOwnRowOnly()
        {
            DataTable table = TestData.Table("com593.csv");
            // The loop starts at 1 so the agent row is left alone. Every seller row is moved to
            // 2021, closing date included, so the tax year and closing date agree.
            for (int i = 1; i < table.Rows.Count; i++)
            {
                table.Rows[i]["Tax Year"] = "2021";
                table.Rows[i]["Closing Date"] = table.Rows[i]["Closing Date"].ToString().Replace("2024", "2021");
            }
            // Cash Poor is rejected on row 3, and the Barter row is reported on its own row, 4,
            // with a different code.
            table.Rows[1]["Transaction Type"] = "Cash Poor";
            table.Rows[2]["Transaction Type"] = "Barter";
            ValidationResultCollection results = _Adaptor.Adapt(table).ValidationResults;

            Assert.NotNull(results.Result(3, 31, 3104, ValidationResultState.ERROR));
            // The next row still gets the default payment type.
            Assert.NotNull(results.Result(4, 31, 3105, ValidationResultState.ERROR));
        }

        [Fact]
        public void SpouseNameFindingFollowingARejectedSpouseIdTypeKeepsItsCode()
        {
            DataTable table = TestData.Table("c593.csv");
            // Rows[1] gets a spouse ID type that is rejected. Rows[2] belonged to a seller with no
            // spouse and now gets only a spouse first name. Its finding must keep code 1224 and
            // not take a code from the rejection on the row before.
            table.Rows[1]["Spouse/RDP ID Type"] = "FEIN";
            table.Rows[2]["Spouse/RDP First Name"] = "Max";
            ValidationResultCollection results = _Adaptor.Adapt(table).ValidationResults;

            Assert.NotNull(results.Result(3, 11, 1126, ValidationResultState.ERROR));
            Assert.NotNull(results.Result(4, 12, 1224, ValidationResultState.ERROR));
        }

        [Fact]
        public void WrongColumnCountGivesAFileFinding()
        {
            DataTable table = TestData.Table("com593.csv");
            // One column fewer gives exactly one error, and it is the file finding rather than a
            // finding per row.
            table.Columns.RemoveAt(66);
            ValidationResultCollection results = _Adaptor.Adapt(table).ValidationResults;

            Assert.Equal(1, results.ErrorCount);
            Assert.NotNull(results.Result(1, 0, 90, ValidationResultState.ERROR));
        }

        [Fact]
        public void NearMissCountyIsCorrectedWithAWarning()
        {
            DataTable table = TestData.Table("c593.csv");
            // The near-miss county is corrected with a warning, and the slip reads Los Angeles.
            table.Rows[1]["County"] = "Los Angles";
            AdaptorResult adapted = _Adaptor.Adapt(table);

            Assert.Equal(0, adapted.ValidationResults.ErrorCount);
            Assert.NotNull(adapted.ValidationResults.Result(3, 23, 2306, ValidationResultState.WARNING));
            CaForm593 form = new DataTableBusinessObjectFactory(adapted.DataTable).Get<CaForm593>(0);
            Assert.Equal(CaCounty.Values.LosAngeles, form.CaForm593B[0].ParcelCounty.Value);
        }
    }
}
