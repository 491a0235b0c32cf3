using System.Collections.Generic;
using System.Linq;

namespace Cyriren.Helpers
{
    /// <summary>
    /// Monta o código de barras da comanda a partir de um template de 12 caracteres (ex.: "2IIIIIIQQQQQ")
    /// seguido do dígito verificador EAN-13. Dígitos ficam como estão; cada letra recebe, da direita para
    /// a esquerda e com zeros à esquerda, um valor: I = código do item (preço), Q = quantidade em gramas,
    /// T = total em centavos, N = número da pesagem.
    /// </summary>
    public static class CodigoBarrasHelper
    {
        private const string Letras = "IQTN";

        public static bool IsValidTemplate(string template) =>
            (template ?? string.Empty).All(c => (c >= '0' && c <= '9') || Letras.IndexOf(c) >= 0);

        public static string GerarCodigoBarras(string template, decimal total, decimal quantidade, int numero, int codigo)
        {
            var valores = new Dictionary<char, long>
            {
                ['I'] = codigo,
                ['Q'] = (long)decimal.Truncate(quantidade * 1000),
                ['T'] = (long)decimal.Truncate(total * 100),
                ['N'] = numero
            };

            var corpo = template.ToCharArray();
            foreach (var valor in valores)
            {
                var posicoes = Enumerable.Range(0, corpo.Length).Where(i => template[i] == valor.Key).ToArray();
                var digitos = valor.Value.ToString().PadLeft(posicoes.Length, '0');
                digitos = digitos.Substring(digitos.Length - posicoes.Length);
                for (var i = 0; i < posicoes.Length; i++) corpo[posicoes[i]] = digitos[i];
            }

            var codigoBarras = new string(corpo);
            return codigoBarras + DigitoVerificador(codigoBarras);
        }

        private static int DigitoVerificador(string codigoBarras)
        {
            var soma = codigoBarras.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
            return (10 - soma % 10) % 10;
        }
    }
}
