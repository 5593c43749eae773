/*
 * Gives business objects access to a data store: Find runs a query whose values are passed as named
 * parameters and returns the objects it selects.
 */
using System.Collections.Generic;

namespace Prinotra.Ixmedor.Data.Providers
{
    public interface IDaoProvider
    {
        IList<T> Find<T>(string query, IDictionary<string, object> parameters);
    }
}
