/*
 * Holds a form's 593-B records in the same shape as ICaForm592Bs: a read-only indexer, Add, and
 * actual and expected counts.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface ICaForm593Bs
    {
        ICaForm593B this[int Index] { get; /* NO SET BY DESIGN! */ }
        void Add(ICaForm593B iCaForm593B);
        int ActualCount { get; }
        int ExpectedCount { get; set; }
    }
}
