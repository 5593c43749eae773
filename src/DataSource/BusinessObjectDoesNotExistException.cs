/*
 * Signals that no business object of a given type exists under a key; the two-argument form puts
 * the type's name and the key's ToString text into the message.
 */
using System;

namespace Prinotra.Ixmedor.DataSource
{
    public class BusinessObjectDoesNotExistException : ApplicationException
    {
        public BusinessObjectDoesNotExistException() : base() {}
        public BusinessObjectDoesNotExistException(Type businessObjectType, object businessObjectKey) 
            : base(String.Format("A business object of type [{0}] does not exist with a key of [{1}].", businessObjectType, businessObjectKey)) {}
    }
}
