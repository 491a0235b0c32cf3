/*
 * Asks the licence server for this machine's licence. It posts the machine Id and the company name
 * as JSON to "ativacao" under AtivacaoServidorUrl and reads the reply as an AtivacaoEntity. A
 * non-success status or any exception gives null, and the exception is logged.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using Cyriren.Log;
using Dominio.Ativacao.Entidades;
using Dominio.Cadastro.Empresa.Entidades;
using Newtonsoft.Json;

namespace Dominio.Ativacao.RPCs
{
    /// <summary>
    /// Cliente HTTP do servidor de licenças, no endereço da configuração AtivacaoServidorUrl.
    /// </summary>
    public class RpcAtivacao : IRpcAtivacao
    {
        /// <summary>
        /// One HttpClient is shared by every call and every instance.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient();

        public AtivacaoEntity ConsultarAtivacao(string id, EmpresaEntity empresa)
        {
            try
            {
                // A missing setting makes the Uri constructor throw, which the catch turns into
                // null. Unless the base ends with a slash, "ativacao" replaces its last path
                // segment.
                var endereco = new Uri(new Uri(ConfigurationManager.AppSettings["AtivacaoServidorUrl"]), "ativacao");
                // With no company, Empresa is sent as null.
                var consulta = JsonConvert.SerializeObject(new { Id = id, Empresa = empresa?.Nome });
                // .Result blocks the calling thread until the reply arrives.
                var resposta = HttpClient.PostAsync(endereco, new StringContent(consulta, Encoding.UTF8, "application/json")).Result;
                if (!resposta.IsSuccessStatusCode)
                {
                    return null;
                }

                return JsonConvert.DeserializeObject<AtivacaoEntity>(resposta.Content.ReadAsStringAsync().Result);
            }
            catch (Exception e)
            {
                LogService.Error(e);
                return null;
            }
        }
    }
}
