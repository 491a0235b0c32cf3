/*
 * Loads and saves the scale settings; the load takes no key or filter.
 */
using Dominio.Cadastro.Balanca.Configuracao.Entidades;

namespace Dominio.Cadastro.Balanca.Configuracao.Repositorios
{
    public interface IRepositorioConfiguracaoBalanca
    {
        ConfiguracaoBalancaEntity ObterConfiguracaoBalanca();
        void Salvar(ConfiguracaoBalancaEntity entity);
    }
}
