/*
 * Turns one text reading from a scale into a weight, and in some formats also a per-kilo value and
 * a total. Build is the entry point: it runs the private constructor and, if anything throws, logs
 * the exception and returns null. The constructor flags instability first, then picks a parser by
 * testing the three-number pattern, then the five-digit pattern, and otherwise falls back to
 * splitting the text into numbers. Every parser writes the weight through the PesoAferido setter,
 * which snaps near-zero values to zero, including after a sign flip.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Cyriren.Legacy.StringExtensions;

namespace Dominio.Cadastro.Balanca.Configuracao.Models
{
    public class AfericaoUpxWindC3
    {
        /// <summary>
        /// Accepts exactly seven characters: one character that is neither a digit nor a minus, an
        /// optional minus with exactly five digits, then one more such character. For example
        /// "[01234]" captures "01234".
        /// </summary>
        private const string PatternSimples = @"^[^-\d](-?\d{5})[^-\d]$";
        /// <summary>
        /// [\D\S] matches any single character, so this finds a space followed by three
        /// space-separated digit runs and one trailing character anywhere in the text, since it is
        /// not anchored.
        /// </summary>
        private const string PatternPesoValorTotal = @"[\D\S] (\d+) +(\d+) +(\d+)[\D\S]";
        private decimal _pesoAferido;
        private decimal _total;
        private decimal _valorQuilo;

        private AfericaoUpxWindC3(string plainText)
        {
            // Checked on the raw text before parsing, so the flag is set whatever format matches.
            Instavel = plainText.Contains("III");

            if (Regex.IsMatch(plainText, PatternPesoValorTotal))
                ProcessarTextoUtilizandoPesoValorTotal(plainText);

            else if (Regex.IsMatch(plainText, PatternSimples))
                ProcessarTextoUtilizandoModeloSimples(plainText);
            else
                ProcessarTextoUtilizandoModeloCompleto(plainText);
        }

        public bool Instavel { get; }

        public decimal PesoAferido
        {
            get => _pesoAferido;
            // Values within ±0.004 become zero: 0.003 and -0.004 are stored as 0, while 0.005 is
            // kept.
            private set => _pesoAferido = Math.Abs(value) <= 0.004m ? decimal.Zero : value;
        }

        private void ProcessarTextoUtilizandoModeloSimples(string plainText)
        {
            var pesoString = Regex.Match(plainText, PatternSimples).Groups[1].Value;
            // For "[-01234]" the capture "-01234" parses to -1234, and dividing by 1000 gives
            // -1.234.
            PesoAferido = decimal.Parse(pesoString) / 1000;
        }

        private void ProcessarTextoUtilizandoPesoValorTotal(string plainText)
        {
            var match = Regex.Match(plainText, PatternPesoValorTotal);

            // For " 01500 2990 4485x" this gives weight 1.5, per-kilo value 29.90 and total 44.85;
            // a digit run too long for int throws, and Build then returns null.
            var pesoAferido = int.Parse(match.Groups[1].Value) / 1000m;
            var valorQuilo = int.Parse(match.Groups[2].Value) / 100m;
            var total = int.Parse(match.Groups[3].Value) / 100m;

            PesoAferido = pesoAferido;
            _valorQuilo = valorQuilo;
            _total = total;

            // A non-zero per-kilo value with a zero total makes the weight negative; the
            // assignment goes through the setter again, so a snapped zero stays zero.
            if (_valorQuilo != decimal.Zero && _total == decimal.Zero)
                PesoAferido *= -1;
        }

        private void ProcessarTextoUtilizandoModeloCompleto(string plainText)
        {
            // The cleaned text is split on single spaces, blanks are dropped and each piece goes
            // through decimal.Parse, which throws on bad input and sends control to Build's catch.
            var palavras = plainText.OnlyNumbersOrWhiteSpace().Split(' ')
                .Select(s => s.Trim())
                .Where(w => !string.IsNullOrEmpty(w))
                .Select(decimal.Parse)
                .ToArray();

            // With fewer than four numbers the reading is ignored and weight, value and total stay
            // zero, even though only the first three are used below.
            if (palavras.Length < 4)
                return;


            PesoAferido = palavras[0] / 1000;
            _valorQuilo = palavras[1] / 100;
            _total = palavras[2] / 100;

            if (_valorQuilo != decimal.Zero && _total == decimal.Zero)
                PesoAferido *= -1;
        }

        /// <summary>
        /// Callers must check for null: any parse failure, or a null plainText failing at Contains,
        /// is logged and yields null rather than an exception.
        /// </summary>
        public static AfericaoUpxWindC3 Build(string plainText)
        {
            try
            {
                return new AfericaoUpxWindC3(plainText);
            }
            catch (Exception e)
            {
                Cyriren.Log.LogService.Error(e);
                return null;
            }
        }
    }
}
