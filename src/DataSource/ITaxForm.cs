/*
 * Base for every form interface; it adds only a tax year, held as a string.
 */
namespace Prinotra.Ixmedor.DataSource
{
    public interface ITaxForm : IBusinessObject
    {
        string TaxYear { get; set; }
    }
}
