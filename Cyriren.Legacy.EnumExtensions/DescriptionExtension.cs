/*
 * Returns the text of an enum value's DescriptionAttribute when that attribute is the first on its
 * field, and otherwise returns the value's ToString name.
 */
using System;
using System.ComponentModel;

namespace Cyriren.Legacy.EnumExtensions {
    public static class DescriptionExtension {
        public static string Description(this Enum @enum) {
            // Undefined numbers and combined flag values produce names that match no field, so
            // GetField returns null for them.
            var field = @enum.GetType().GetField(@enum.ToString());
            if(field == null)
                return @enum.ToString();
            var attributes = field.GetCustomAttributes(false);
            if(attributes.Length == 0)
                return @enum.ToString();
            var desc = attributes[0] as DescriptionAttribute;
            if(desc != null)
                return desc.Description;

            return @enum.ToString();
        }

        public static string Description<T>(this T @enum) where T : Enum => ((Enum)@enum).Description();
    }
}
