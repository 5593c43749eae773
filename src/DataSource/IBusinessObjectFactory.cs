/*
 * Creates, copies and fetches business objects by type, with Commit and Clear called on the
 * factory itself. Get takes its key as a variable list of objects, so a key can have several
 * parts.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface IBusinessObjectFactory
    {
        TBusinessObject New<TBusinessObject>()
            where TBusinessObject : IBusinessObject;

        TBusinessObject Clone<TBusinessObject, F>(F businessObject)
            where TBusinessObject : IBusinessObject
            where F : IBusinessObject;

        TBusinessObject Get<TBusinessObject>(params object[] key)
            where TBusinessObject : IBusinessObject;

        void Commit();
        void Clear();
    }
}
