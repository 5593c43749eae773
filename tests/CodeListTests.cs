/*
 * Checks how the code lists turn text into members and back: exact lookup by member name or
 * Description ignoring case, the null and failure cases, a member's Name, Value and ToString, and
 * the similarity matching of ANameableEnum.Match.
 */
using System;
using Prinotra.Ixmedor.DataSource.External;
using Prinotra.Ixmedor.DataSource.External.Swift592;
using Prinotra.Ixmedor.Utilities.Enumeration;
using Xunit;

namespace Prinotra.Ixmedor.DataSource.Tests
{
    public class CodeListTests
    {
        [Fact]
        public void TextNamesAMemberByNameOrDescriptionIgnoringCase()
        {
            Assert.Equal(AccountIdType.Values.Ssn, new AccountIdType("SSN").Value);
            Assert.Equal(RePaymentType.Values.SalePrice, new RePaymentType("Sale").Value);
            Assert.Equal(ReWithholdingRate.Values.TotalSalesPrice, new ReWithholdingRate(".0333").Value);
            Assert.Equal(CaCounty.Values.LosAngeles, new CaCounty("LosAngeles").Value);
            // The text "los angeles" equals no member name even ignoring case, because LosAngeles
            // has no space, so it matches through the Description.
            Assert.Equal(CaCounty.Values.LosAngeles, new CaCounty("los angeles").Value);
            Assert.Equal(DomesticQuarter.Values.First, new DomesticQuarter("1").Value);
            Assert.Equal(AccountUsState.Values.CA, new AccountUsState("California").Value);
        }

        [Fact]
        public void UnknownOrEmptyTextThrowsAndNullChoosesNoMember()
        {
            Assert.ThrowsAny<ArgumentException>(() => new AccountIdType("Passport"));
            // Unlike null, empty text counts as a failed lookup and must throw.
            Assert.ThrowsAny<ArgumentException>(() => new IncomeType592(""));
            Assert.Null(new CaCounty().Value);
            Assert.Null(new CaCounty().Name);
        }

        [Fact]
        public void MemberGivesItsDescriptionValueAndName()
        {
            ReWithholdingRate rate = new ReWithholdingRate(ReWithholdingRate.Values.TotalSalesPrice);
            Assert.Equal(".0333", rate.Name);
            Assert.Equal("TotalSalesPrice", rate.ToString());
            Assert.Equal("Foreign Partner", new Prinotra.Ixmedor.DataSource.IncomeType592B(Prinotra.Ixmedor.DataSource.IncomeType592B.Values.ForeignPartner).Name);
            // Name gives the Description, while Value.ToString gives the member name.
            Assert.Equal("CALIFORNIA", new AccountUsState("CA").Name);
            Assert.Equal("CA", new AccountUsState("CA").Value.ToString());
            // Zero and negative members are members too.
            Assert.Equal("Classicals", new OtherIncomeType(OtherIncomeType.Values.Classicals).Name);
            Assert.Equal("Entertainment", new External.Swift592.IncomeType592B(External.Swift592.IncomeType592B.Values.Entertainment).Name);
        }

        [Fact]
        public void ToObjectBuildsTheCodeListOrGivesNull()
        {
            ANameableEnum id = ANameableEnum.ToObject(typeof(IdType), "sosl");
            Assert.IsType<IdType>(id);
            Assert.Equal(IdType.Values.SOSL, id.Value);
            Assert.Equal("CashPoor", ANameableEnum.ToObject(typeof(External.Swift593B.PaymentType), "Cash Poor").ToString());
            // ToString gives the member name SanLuisObispo, which ToObject finds again by name, so
            // the round trip returns the same member.
            Assert.Equal(CaCounty.Values.SanLuisObispo, ANameableEnum.ToObject(typeof(CaCounty), new CaCounty("San Luis Obispo").ToString()).Value);
            Assert.Null(ANameableEnum.ToObject(typeof(IdType), "Passport"));
            // Match returns null for empty text before any lookup.
            Assert.Null(ANameableEnum.ToObject(typeof(IdType), ""));
        }

        [Fact]
        public void MatchFindsExactOrNearMembers()
        {
            // A similarity of 1 asks for an exact match, so one wrong letter gives null.
            Assert.Null(ANameableEnum.Match(typeof(IncomeType592), "Independant Contractor", 1f));
            Assert.Equal(IncomeType592.Values.Trust, ANameableEnum.Match(typeof(IncomeType592), "TRUST", 1f).Value);
            Assert.Equal(IncomeType592.Values.IndependentContractor,
                ANameableEnum.Match(typeof(IncomeType592), "Independant Contractor", 0.85f).Value);
            // Against the Description Los Angeles the edit distance is 1 over 11 characters, so
            // the score is 1 - 1/11, about 0.91, which reaches 0.9.
            Assert.Equal(CaCounty.Values.LosAngeles, ANameableEnum.Match(typeof(CaCounty), "Los Angles", 0.9f).Value);
            // SSNX against SSN has distance 1 over length 4, a score of 0.75, which reaches 0.7;
            // the lengths differ by 1, within maxOffset.
            Assert.Equal(IdType.Values.SSN, ANameableEnum.Match(typeof(IdType), "SSNX", 0.7f, 1).Value);
            // Too far from every member, or of a length that maxOffset leaves out.
            Assert.Null(ANameableEnum.Match(typeof(CaCounty), "Atlantis", 0.9f));
            // With maxOffset 0, SSN is left out because its length differs from SSNX by one.
            Assert.Null(ANameableEnum.Match(typeof(IdType), "SSNX", 0.7f, 0));
        }
    }
}
