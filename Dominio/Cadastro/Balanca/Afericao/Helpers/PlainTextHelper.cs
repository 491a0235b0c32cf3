/*
 * Decides whether a scale response is complete enough to parse, using a per-model regular
 * expression and, for models without one, a generic letter-or-digit check. Texts carrying the NNN
 * or III markers are accepted for any model, and two models also accept blank output, so the
 * caller stops polling and hands those responses to AfericaoModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dominio.Cadastro.Balanca.Configuracao.Enum;

namespace Dominio.Cadastro.Balanca.Afericao.Helpers
{
    public static class PlainTextHelper
    {
        /// <summary>
        /// Per-model shapes of a full response; the UranoUs20Bar2PopS entry accepts the same forms
        /// ServicoAfericao waits for, including the noisy one with '?' characters, and the
        /// MagnaLpcr20 entry accepts the NEG. marker.
        /// </summary>
        private static readonly Dictionary<ModeloBalanca, string> Patters = new Dictionary<ModeloBalanca, string>
        {
            { ModeloBalanca.ElginDp15Plus, "^\u0002(-|\\s)\\d{4}\u0003" },
            { ModeloBalanca.FilizolaCs15, "[^-\\d]{2}(-?\\d{5})[^-\\d]{2}" },
            { ModeloBalanca.ToledoPrix3, "^[^-\\d]{1,2}\\d{5}[^-\\d]{1}$" },
            { ModeloBalanca.ToledoPrix3Light, "^[^-\\d]{1,2}\\d{5}[^-\\d]{1}$" },
            { ModeloBalanca.ToledoPrix3Fit, "^[^-\\d]{1,2}\\d{5}[^-\\d]{1}$" },
            { ModeloBalanca.UpxWindC3, "^[^-\\d]-?\\d{5}[^-\\d]$|[\\D\\S] (\\d+) +(\\d+) +(\\d+)[\\D\\S]" },
            { ModeloBalanca.UpxEa32, "^[^-\\d]{1,2}\\d{5}[^-\\d]{1}$" },
            { ModeloBalanca.UpxAcqua15, "\u0002[- ](\\d| ){5}(\\d| ){7}(\\d| ){7}\u0003" },
            { ModeloBalanca.UranoUs20Bar2PopS, "^\u001BT2\u001BB\u001BN0 +\\d,\\d+ kg|PESO L:  \\d+\\.\\d+kg|^\u0002\\d{5}\u0003$|[0-9?][?,][0-9?]{3}[ ?](kg|k\\?|\\?g)" },
            { ModeloBalanca.UranoUs31Bar2PopS, "(\\s|-)\\d{2}\\.\\d{3}" },
            { ModeloBalanca.MagnaLpcr20, "NEG\\.|PESO +(\\d+,\\d+) kg" },
            { ModeloBalanca.BalmakElco15B, "^\\D(\\d{6})\\D" },
        };

        private static readonly HashSet<ModeloBalanca> BalancasQueRetornamVazio = new HashSet<ModeloBalanca>
        {
            ModeloBalanca.UranoUs20Bar2PopS,
            ModeloBalanca.UpxEa32,
        };

        public static bool IsValid(string plainText, ModeloBalanca modelo)
        {
            // The text must not be null here; only the single-argument overload tolerates null.
            if (plainText.Contains("NNN") || plainText.Contains("III"))
            {
                return true;
            }

            if (BalancasQueRetornamVazio.Contains(modelo) && string.IsNullOrEmpty(plainText.Trim()))
            {
                return true;
            }

            if (!Patters.TryGetValue(modelo, out var pattern))
            {
                // Models missing from Patters, such as ElginSa110 and FilizolaPlurisTop6, fall
                // back to the generic check.
                return IsValid(plainText);
            }

            return Regex.IsMatch(plainText, pattern);
        }

        public static bool IsValid(string plainText)
        {
            // Any semicolon rejects the text outright, whatever else it contains.
            if (string.IsNullOrEmpty(plainText) || plainText.Contains(";"))
            {
                return false;
            }

            return plainText.Trim().Any(c => char.IsLetter(c) || char.IsDigit(c));
        }
    }
}
