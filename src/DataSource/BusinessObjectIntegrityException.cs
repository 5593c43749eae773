/*
 * Reports a business-object integrity failure, using either the default message or one the caller
 * supplies.
 */
using System;

namespace Prinotra.Ixmedor.DataSource
{
    public class BusinessObjectIntegrityException : ApplicationException
    {
        public BusinessObjectIntegrityException() : base() { }
        public BusinessObjectIntegrityException(string message) : base(message) { }
    }
}
