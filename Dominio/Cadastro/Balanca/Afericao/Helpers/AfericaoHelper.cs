/*
 * Turns a scale's raw text into a weight: it filters the text, picks the token at the given
 * position, divides it by a correction factor, restores a minus sign and rounds near-zero noise to
 * zero.
 */
using System;
using System.Linq;
using Cyriren.Legacy.StringExtensions;

namespace Dominio.Cadastro.Balanca.Afericao.Helpers
{
    public static class AfericaoHelper
    {
        public static decimal ProcessarPlainText(string plainText, int index, int correcao)
        {
            if (plainText?.Contains("NNN") == true)
            {
                return decimal.Zero;
            }

            var split = (plainText ?? string.Empty).OnlyNumbersOrWhiteSpace().Trim().Split(' ').Where(w => !string.IsNullOrEmpty(w)).ToList();
            if (split.Count < index + 1)
            {
                return decimal.Zero;
            }

            // Example: with index 0 and correcao 1000, a filtered token 01234 parses to 1234 and
            // yields 1.234; correcao must not be zero, since decimal division by zero throws.
            var peso = decimal.TryParse(split[index], out var value) ? value / correcao : decimal.Zero;

            if (peso > decimal.Zero && plainText?.Contains("-") == true)
            {
                peso *= -1;
            }

            // Readings within 0.0005 of zero collapse to exactly zero.
            if (Math.Abs(peso) <= 0.000_5M)
            {
                peso = 0;
            }

            return peso;
        }
    }
}
