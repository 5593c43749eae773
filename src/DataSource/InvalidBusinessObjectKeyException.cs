/*
 * Reports a key that does not fit a business object, either by naming the key and object types or
 * by using text the caller supplies.
 */
using System;

namespace Prinotra.Ixmedor.DataSource
{
    public class InvalidBusinessObjectKeyException : ApplicationException
    {
        public InvalidBusinessObjectKeyException() : base() {}
        public InvalidBusinessObjectKeyException(Type businessObjectType, Type businessObjectKeyType)
            : base(String.Format("An object of type [{0}] is not a valid key for a business object of type [{1}].", businessObjectKeyType, businessObjectType)) {}
        /// <summary>
        /// The text is the message as given, braces included.
        /// </summary>
        public InvalidBusinessObjectKeyException(string message)
            : base(message) { }
    }
}
