/*
 * Menew authentication reply; Newtonsoft fills Token from the JSON body.
 */
namespace Dominio.Integracoes.Menew.RPCs
{
    public class AutenticacaoResponse
    {
        public string Token { get; set; }
    }
}
