using System.Linq;
using System.Text.RegularExpressions;

namespace Dominio.Cadastro.Balanca.Afericao.Helpers
{
    public static class UranoHelper
    {
        private static readonly Regex BasicRegex = new Regex("^\u0002\\d{5}\u0003$");

        public static decimal ProcessarPlainText(string plainText)
        {
            if (string.IsNullOrEmpty(plainText?.Trim()))
            {
                return decimal.Zero;
            }

            var peso = Basic(plainText);
            if (peso.HasValue)
            {
                return peso.Value;
            }

            if (!plainText.Contains("PESO L:"))
            {
                return Peso(plainText);
            }

            return PesoL(plainText);
        }

        private static decimal? Basic(string plainText)
        {
            // Returns null, not zero, when the frame doesn't match, so the caller can tell a
            // different shape from a zero reading.
            return !BasicRegex.Match(plainText).Success ? null : AfericaoHelper.ProcessarPlainText(plainText, 0, 1000);
        }

        private static decimal PesoL(string plainText)
        {
            var startIndex = plainText.IndexOf("PESO L:", System.StringComparison.Ordinal);
            if (startIndex == -1)
            {
                return decimal.Zero;
            }

            // Takes at most ten characters after the seven-character label; e.g. 'PESO L:
            // 1.250kg' keeps '  1.250kg', filtering leaves 1250 and the result is 1.25.
            plainText = plainText.Substring(startIndex + 7, System.Math.Min(10, plainText.Length - startIndex - 7));
            plainText = string.Join(string.Empty, plainText.Where(w => w >= '0' && w <= '9' || w == '-'));
            return !decimal.TryParse(plainText, out var peso) ? decimal.Zero : (peso / 1000);
        }

        private static decimal Peso(string plainText)
        {
            plainText = plainText.Replace(',', '.');
            var match = Regex.Match(plainText, "(\\d\\.\\d{3}) kg");
            // On no match the group is empty, so TryParse fails and zero is returned.
            if (match.Groups.Count < 2)
            {
                return decimal.Zero;
            }

            return !decimal.TryParse(match.Groups[1].Value, out var peso) ? decimal.Zero : (peso / 1000);
        }
    }
}
