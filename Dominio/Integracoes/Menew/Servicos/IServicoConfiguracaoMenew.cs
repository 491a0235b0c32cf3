/*
 * Service contract for saving the Menew settings and sending one weighing to Menew.
 */
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Integracoes.Menew.Servicos
{
    public interface IServicoConfiguracaoMenew
    {
        void Salvar(ConfiguracaoMenewEntity entity);

        void RealizarIntegracao(PesagemEntity pesagem);
    }
}
