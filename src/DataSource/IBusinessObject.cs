/*
 * Persistence contract that every business object offers: Save, Update, Delete, and Clone, which
 * takes another business object.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface IBusinessObject
    {
        void Save();
        void Delete();
        void Update();
        void Clone(IBusinessObject businessObject);
    }
}
