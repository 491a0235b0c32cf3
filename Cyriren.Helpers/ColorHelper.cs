using System;
using System.Windows.Media;

namespace Cyriren.Helpers
{
    public static class ColorHelper
    {
        /// <summary>Converte "#AARRGGBB", "#RRGGBB" ou um nome de cor; devolve defaultColor quando não consegue.</summary>
        public static Color Parse(string value, Color defaultColor)
        {
            if (string.IsNullOrWhiteSpace(value)) return defaultColor;
            try
            {
                return (Color)ColorConverter.ConvertFromString(value);
            }
            catch (FormatException)
            {
                return defaultColor;
            }
        }

        public static string ToString(Color value) => value.ToString();
    }
}
