/*
 * Raised when a business object is added to one that has not been saved yet; both messages tell
 * the caller to save first.
 */
using System;

namespace Prinotra.Ixmedor.DataSource
{
    public class TransientBusinessObjectException : ApplicationException
    {
        public TransientBusinessObjectException() : base(String.Format("A business object cannot be added to transient business object.  Save the transient business object first."))
        { }
        /// <summary>
        /// Names the unsaved object's type in the message, using the Type's ToString text.
        /// </summary>
        public TransientBusinessObjectException(Type businessObjectType)
            : base(String.Format("A business object cannot be added to transient business object.  Save the business object[{0}] first.", businessObjectType))
        { }
    }
}
