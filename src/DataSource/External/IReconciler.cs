/*
 * Reconcile takes no arguments and returns the same AdaptorResult type as adaptation.
 */
namespace Prinotra.Ixmedor.DataSource.External
{
    public interface IReconciler
    {
        AdaptorResult Reconcile();
    }
}
