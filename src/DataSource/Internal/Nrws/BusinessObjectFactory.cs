/*
 * Creates NRWS business objects bound to the data provider they are read through.
 */
using Prinotra.Ixmedor.Data.Providers;

namespace Prinotra.Ixmedor.DataSource.Internal.Nrws
{
    public class BusinessObjectFactory
    {
        private IDaoProvider _DaoProvider;

        public BusinessObjectFactory(IDaoProvider daoProvider)
        {
            _DaoProvider = daoProvider;
        }

        public TBusinessObject New<TBusinessObject>() where TBusinessObject : Account, new()
        {
            TBusinessObject businessObject = new TBusinessObject();
            businessObject.DaoProvider = _DaoProvider;
            return businessObject;
        }
    }
}
