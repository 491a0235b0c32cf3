/*
 * Saves scale settings through the service layer rather than the repository.
 */
using Dominio.Cadastro.Balanca.Configuracao.Entidades;

namespace Dominio.Cadastro.Balanca.Configuracao.Servicos
{
    public interface IServicoConfiguracaoBalanca
    {
        void Salvar(ConfiguracaoBalancaEntity entity);
    }
}
