/*
 * Describes a Form 593 filed by a withholding agent. It holds the closing month and year, the
 * totals, interest and balance due, and the attached 593-B records, which are added through
 * AddCaForm593B.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface ICaForm593 : ITaxForm
    {
        int? ClosingMonth { get; set; }
        int? ClosingYear { get; set; }
        int ExpectedCaForm593Bs { get; set; }
        decimal TotalWithholding { get; set; }
        decimal Interest { get; set; }
        decimal BalanceDue { get; set; }        
        IAccount WithholdAgent { get; set; }
        ICaForm593Bs CaForm593B { get; }        
        void AddCaForm593B(ICaForm593B iCaForm593B);
    }
}
