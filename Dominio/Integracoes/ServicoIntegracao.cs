/*
 * Passes a weighing record on to the Menew configuration service, which is the only integration
 * run here.
 */
using Dominio.Integracoes.Menew.Servicos;
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Integracoes
{
    public class ServicoIntegracao : IServicoIntegracao
    {
        private readonly IServicoConfiguracaoMenew _servicoConfiguracaoMenew;

        public ServicoIntegracao(IServicoConfiguracaoMenew servicoConfiguracaoMenew)
        {
            _servicoConfiguracaoMenew = servicoConfiguracaoMenew;
        }

        /// <summary>
        /// Any exception from the Menew service reaches the caller, because this method does not
        /// catch it.
        /// </summary>
        public void RealizarIntegracoes(PesagemEntity pesagem) => _servicoConfiguracaoMenew.RealizarIntegracao(pesagem);
    }
}
