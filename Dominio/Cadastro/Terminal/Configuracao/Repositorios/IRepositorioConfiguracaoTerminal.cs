/*
 * Persistence contract for the terminal configuration, read without any key and saved as a whole
 * entity.
 */
using Dominio.Cadastro.Terminal.Configuracao.Entidades;

namespace Dominio.Cadastro.Terminal.Configuracao.Repositorios
{
    public interface IRepositorioConfiguracaoTerminal
    {
        ConfiguracaoTerminalEntity ObterConfiguracaoTerminal();
        void Salvar(ConfiguracaoTerminalEntity entity);
    }
}
