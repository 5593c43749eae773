/*
 * Translates text into a member of a code list: the member whose name or Description equals the
 * text, ignoring case. A null text chooses no member; any other text that names no member throws.
 */
using System;

namespace Prinotra.Ixmedor.Utilities.Enumeration
{
    public abstract class ATranslatableEnum : ANameableEnum
    {
        protected ATranslatableEnum(Type valuesType, string name)
            : base(Translate(valuesType, name))
        {
        }

        protected ATranslatableEnum(System.Enum value)
            : base(value)
        {
        }

        private static System.Enum Translate(Type valuesType, string name)
        {
            if (name == null) return null;
            System.Enum value = Find(valuesType, name);
            if (value == null)
                throw new ArgumentException(String.Format("[{0}] is not a member of [{1}].", name, valuesType), "name");
            return value;
        }
    }
}
