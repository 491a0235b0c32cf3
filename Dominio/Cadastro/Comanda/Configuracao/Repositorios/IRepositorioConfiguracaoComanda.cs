/*
 * Loads and saves the ticket settings; the load takes no key or filter.
 */
using Dominio.Cadastro.Comanda.Configuracao.Entidades;

namespace Dominio.Cadastro.Comanda.Configuracao.Repositorios
{
    public interface IRepositorioConfiguracaoComanda
    {
        ConfiguracaoComandaEntity ObterConfiguracaoComanda();
        void Salvar(ConfiguracaoComandaEntity entity);
    }
}
