/*
 * Holds a form's 592-B records. The indexer is read-only, so through this interface records are
 * added only with Add.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface ICaForm592Bs
    {
        ICaForm592B this[int Index] { get; /* NO SET BY DESIGN! */ }
        void Add(ICaForm592B iCaForm592B);
        int ActualCount { get; }
        int ExpectedCount { get; set; }
    }
}
