/*
 * Extracts the weight from the Magna scale's text: empty text or the NEG. marker gives zero,
 * otherwise a 'PESO n,nnn kg' match, or failing that any text containing PESO, is reduced with
 * OnlyNumbers and divided by 1000.
 */
using System.Text.RegularExpressions;
using Cyriren.Legacy.StringExtensions;
namespace Dominio.Cadastro.Balanca.Afericao.Helpers
{
    public static class MagnaHelper
    {
        private static readonly Regex Regex = new Regex("PESO +(\\d+,\\d+) kg");

        public static decimal ProcessarPlainText(string plainText)
        {
            if (string.IsNullOrEmpty(plainText) || plainText.Contains("NEG."))
            {
                return decimal.Zero;
            }

            var match = Regex.Match(plainText);
            if (match.Success)
            {
                // The group holds only the number, e.g. 1,250; if OnlyNumbers leaves 1250, Peso
                // returns 1.25.
                return Peso(match.Groups[1].Value);
            }

            return !plainText.Contains("PESO") ? decimal.Zero : Peso(plainText);
        }

        private static decimal Peso(string plainText)
        {
            plainText = plainText.OnlyNumbers();
            return !decimal.TryParse(plainText, out var peso) ? decimal.Zero : peso / 1000;
        }
    }
}
