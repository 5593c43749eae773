/*
 * Chooses once, at construction, between ForeignReconciler and DomesticReconciler by the form's
 * IsForeign flag, and passes every Reconcile call to that choice.
 */
namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    using log4net;
    /// <summary>
    /// Selects the foreign or domestic reconciler for a CaForm592.
    /// </summary>
    public class Reconciler : IReconciler
    {
        private IReconciler _Reconciler = null;
        private static readonly ILog log = LogManager.GetLogger(typeof(Reconciler));

        public Reconciler(ICaForm592 caForm592, IAdaptor adaptor)
        {
            // Loads log4net settings from the application configuration before the first message
            // is logged.
            log4net.Config.XmlConfigurator.Configure();
            if (caForm592.IsForeign)
            {
                log.Info("Using 'ForeignReconciler' for CaForm592");
                _Reconciler = new ForeignReconciler(caForm592, adaptor);
            }
            else
            {
                log.Info("Using 'DomesticReconciler' for CaForm592");
                _Reconciler = new DomesticReconciler(caForm592, adaptor);
            }
        }

        public AdaptorResult Reconcile()
        {
            return _Reconciler.Reconcile();
        }
    } // end Reconciler
} // end Prinotra.Ixmedor.DataSource.External.Swift592
