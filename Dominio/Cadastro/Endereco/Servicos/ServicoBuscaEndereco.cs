/*
 * Looks up an address for a CEP code over HTTP and maps the JSON reply into an EnderecoModel.
 * DownloadString fetches through one shared HttpClient and turns any failure into a logged null,
 * which ConsultarEndereco passes on as its result.
 */
using System;
using System.Configuration;
using System.Net.Http;
using Dominio.Cadastro.Endereco.Models;
using Newtonsoft.Json.Linq;
using Cyriren.Log;

namespace Dominio.Cadastro.Endereco.Servicos
{
    public class ServicoBuscaEndereco
    {
        private static readonly HttpClient HttpClient = new HttpClient();

        public static EnderecoModel ConsultarEndereco(string cep)
        {
            // The base URL comes from the CepServicoUrl setting or a built-in default. The code is
            // zero-padded to eight characters, so "1234567" is sent as "01234567".
            var endDados = DownloadString((ConfigurationManager.AppSettings["CepServicoUrl"] ?? "http://viacep.com.br/ws/") + cep.PadLeft(8, '0') + "/json");
            if (string.IsNullOrEmpty(endDados))
            {
                return null;
            }
            
            var endObject = JObject.Parse(endDados);

            // Absent or null JSON fields become empty strings, never null.
            return new EnderecoModel
            {
                Cep = endObject["cep"]?.Value<string>() ?? string.Empty,
                Endereco = endObject["logradouro"]?.Value<string>() ?? string.Empty,
                Bairro = endObject["bairro"]?.Value<string>() ?? string.Empty,
                Estado = endObject["uf"]?.Value<string>() ?? string.Empty,
                Cidade = endObject["localidade"]?.Value<string>() ?? string.Empty
            };
        }

        private static string DownloadString(string url)
        {
            try
            {
                return HttpClient.GetStringAsync(url).Result;
            }
            catch (Exception e)
            {
                LogService.Error(e);
                return null;
            }
        }
    }
}
