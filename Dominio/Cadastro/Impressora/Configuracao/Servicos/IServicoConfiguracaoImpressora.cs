/*
 * Domain-service contract for saving the printer configuration entity.
 */
using Dominio.Cadastro.Impressora.Configuracao.Entidades;

namespace Dominio.Cadastro.Impressora.Configuracao.Servicos
{
    public interface IServicoConfiguracaoImpressora
    {
        void Salvar(ConfiguracaoImpressoraEntity entity);
    }
}
