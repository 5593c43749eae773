/*
 * Describes one Form 592-B payee record: the payee account, the income types, the amount subject
 * to withholding and the tax withheld.
 */
using System.Collections.Generic;

namespace Prinotra.Ixmedor.DataSource
{
    public interface ICaForm592B : ITaxForm
    {
        IAccount Payee { get; set; }
        List<IncomeType592B> IncomeTypes { get; set; }
        void AddIncomeType(IncomeType592B incomeType592B);        
        OtherIncomeType OtherIncomeType { get; set; }
        decimal AmountSubjectToWithholding { get; set; }
        decimal TaxWithheld { get; set; }
    }
}
