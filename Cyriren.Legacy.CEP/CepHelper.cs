using System.Text.RegularExpressions;

namespace Cyriren.Legacy.CEP
{
    public static class CepHelper
    {
        /// <summary>CEP completo: 8 dígitos, sem traço, como a busca de endereço o envia.</summary>
        public static bool IsValid(string cep) => cep != null && Regex.IsMatch(cep, @"^[0-9]{8}$");
    }
}
