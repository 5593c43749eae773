/*
 * Describes a Form 592 filed by a withholding agent. It holds the income types, a block of
 * domestic amounts, a block of foreign amounts, and the attached 592-B records. Income types and
 * 592-B records are read through get-only properties and added with AddIncomeType and
 * AddCaForm592B.
 */
using System;
using System.Collections.Generic;

namespace Prinotra.Ixmedor.DataSource
{
    public interface ICaForm592 : ITaxForm
    {
        IAccount WithholdAgent { get; set; }
        List<IncomeType592> IncomeTypes { get; }
        void AddIncomeType(IncomeType592 incomeType);       
        OtherIncomeType OtherIncomeType { get; set; }
        /// <summary>
        /// Most foreign amounts are nullable, but the domestic amounts and
        /// ForeignNonCorporateWithholding are plain decimals, so null cannot stand for "not
        /// entered" on them.
        /// </summary>
        int? DomesticExpectedNumberOfBs { get; set; }
        decimal DomesticCaSourceIncome { get; set; }
        decimal DomesticTotalWithholding { get; set; }
        decimal DomesticPriorPayments { get; set; }
        decimal DomesticBalanceDue { get; set; }
        decimal DomesticAllocated { get; set; }
        String DomesticQuarter { get; set; }                
        int? ForeignExpectedNumberOfBs { get; set; }        
        decimal ForeignNonCorporateWithholding { get; set; }
        decimal? ForeignCorporateWithholding { get; set; }
        decimal? ForeignBankWithholding { get; set; }
        decimal? ForeignTotalWithholding { get; set; }
        decimal? ForeignPriorPayments { get; set; }
        decimal? ForeignPriorYearCredit { get; set; }
        decimal? ForeignTotalPayments { get; set; }
        decimal? ForeignBalanceDue { get; set; }
        decimal? ForeignOverPayment { get; set; }
        decimal? ForeignCreditToNextYear { get; set; }
        decimal? ForeignRefund { get; set; }
        decimal? ForeignAllocated { get; set; }
        DateTime? ForeignTaxYearEnd { get; set; }
        string AllForeign { get; set; }        
        bool IsForeign { get; }        
        ICaForm592Bs CaForm592B { get; }        
        void AddCaForm592B(ICaForm592B iCaForm592B);        
        /// <summary>
        /// This count is get-only here, while ExpectedCount on the ICaForm592Bs collection is
        /// settable.
        /// </summary>
        int ExpectedCaForm592Bs { get; }
    }
}
