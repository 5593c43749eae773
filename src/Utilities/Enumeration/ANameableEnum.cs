/*
 * Base of every code list: holds one member of the list's nested Values enum. Name is the member's
 * Description, Value the member itself and ToString the member's name. ToObject and Match find a
 * member from text, by its name or Description ignoring case, or by similarity, and never throw.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Prinotra.Ixmedor.Utilities.Enumeration
{
    public abstract class ANameableEnum
    {
        private System.Enum _Value;

        protected ANameableEnum(System.Enum value)
        {
            _Value = value;
        }

        /// <summary>
        /// The member's Description, or null when no member is chosen.
        /// </summary>
        public string Name
        {
            get { return _Value == null ? null : Describe(_Value.GetType().GetField(_Value.ToString())); }
        }

        public System.Enum Value
        {
            get { return _Value; }
        }

        public override string ToString()
        {
            return _Value == null ? String.Empty : _Value.ToString();
        }

        /// <summary>
        /// The code list of wrapperType built from the member that text names exactly, or null.
        /// </summary>
        public static ANameableEnum ToObject(Type wrapperType, string text)
        {
            return Match(wrapperType, text, 1f, null);
        }

        public static ANameableEnum Match(Type wrapperType, string text, float similarity)
        {
            return Match(wrapperType, text, similarity, null);
        }

        /// <summary>
        /// A similarity of 1 or more asks for an exact member. Below 1, the member whose name or
        /// Description is most similar to text (1 - edit distance / longer length) is taken when
        /// it reaches similarity; maxOffset leaves out candidates whose length differs by more.
        /// </summary>
        public static ANameableEnum Match(Type wrapperType, string text, float similarity, int? maxOffset)
        {
            Type valuesType = wrapperType.GetNestedType("Values");
            if (valuesType == null || String.IsNullOrEmpty(text)) return null;

            System.Enum value = Find(valuesType, text);
            if (value == null && similarity < 1)
            {
                float best = -1f;
                System.Enum nearest = null;
                foreach (FieldInfo field in valuesType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    foreach (string candidate in new string[] { field.Name, Describe(field) })
                    {
                        if (candidate == String.Empty) continue;
                        if (maxOffset != null && Math.Abs(candidate.Length - text.Length) > maxOffset) continue;
                        float score = Similarity(text.ToUpper(), candidate.ToUpper());
                        if (score > best)
                        {
                            best = score;
                            nearest = (System.Enum)field.GetValue(null);
                        }
                    }
                }
                if (best >= similarity) value = nearest;
            }
            return value == null ? null : (ANameableEnum)Activator.CreateInstance(wrapperType, value);
        }

        /// <summary>
        /// The member of valuesType whose name or Description equals text, ignoring case, or null.
        /// </summary>
        protected static System.Enum Find(Type valuesType, string text)
        {
            if (String.IsNullOrEmpty(text)) return null;
            foreach (FieldInfo field in valuesType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (String.Equals(field.Name, text, StringComparison.OrdinalIgnoreCase) ||
                    String.Equals(Describe(field), text, StringComparison.OrdinalIgnoreCase))
                {
                    return (System.Enum)field.GetValue(null);
                }
            }
            return null;
        }

        private static string Describe(FieldInfo field)
        {
            DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
            return description == null ? field.Name : description.Description;
        }

        private static float Similarity(string a, string b)
        {
            int[,] distance = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++) distance[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) distance[0, j] = j;
            for (int i = 1; i <= a.Length; i++)
            {
                for (int j = 1; j <= b.Length; j++)
                {
                    int cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    distance[i, j] = Math.Min(Math.Min(distance[i - 1, j] + 1, distance[i, j - 1] + 1), distance[i - 1, j - 1] + cost);
                }
            }
            return 1f - (float)distance[a.Length, b.Length] / Math.Max(a.Length, b.Length);
        }
    }
}
