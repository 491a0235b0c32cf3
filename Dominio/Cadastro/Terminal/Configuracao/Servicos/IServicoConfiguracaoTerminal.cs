/*
 * Domain-service contract for saving the terminal configuration entity.
 */
using Dominio.Cadastro.Terminal.Configuracao.Entidades;

namespace Dominio.Cadastro.Terminal.Configuracao.Servicos
{
    public interface IServicoConfiguracaoTerminal
    {
        void Salvar(ConfiguracaoTerminalEntity entity);
    }
}
