/*
 * Sends each Menew command as a JSON POST and returns the reply as text. Both calls go through
 * Enviar, which joins the configured base address with a relative resource name and blocks on the
 * asynchronous calls.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Dominio.Integracoes.Menew.Commands;
using Newtonsoft.Json;

namespace Dominio.Integracoes.Menew.RPCs
{
    /// <summary>
    /// Cliente HTTP da API do Menew, no endereço da configuração MenewApiUrl; uma recusa da API vira exceção.
    /// </summary>
    public class RpcMenew : IRpcMenew
    {
        /// <summary>
        /// One HttpClient is shared by every instance and every request.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient();

        public AutenticacaoResponse Autenticar(LoginCommand command)
        {
            return JsonConvert.DeserializeObject<AutenticacaoResponse>(Enviar("autenticar", command));
        }

        public void AdicionarProduto(AdicionarProdutoCommand command)
        {
            Enviar("produtos", command);
        }

        private static string Enviar(string recurso, object command)
        {
            var endereco = new Uri(new Uri(ConfigurationManager.AppSettings["MenewApiUrl"]), recurso);
            var conteudo = new StringContent(JsonConvert.SerializeObject(command), Encoding.UTF8, "application/json");
            // Result blocks the calling thread until the reply arrives.
            var resposta = HttpClient.PostAsync(endereco, conteudo).Result;
            // The body is read before the status check so that the error message can include it.
            var corpo = resposta.Content.ReadAsStringAsync().Result;
            if (!resposta.IsSuccessStatusCode)
            {
                throw new HttpRequestException($"Menew recusou ({(int)resposta.StatusCode}): {corpo}");
            }

            return corpo;
        }
    }
}
