/*
 * Persistence contract for the printer configuration, read without any key and saved as a whole
 * entity.
 */
using Dominio.Cadastro.Impressora.Configuracao.Entidades;

namespace Dominio.Cadastro.Impressora.Configuracao.Repositorios
{
    public interface IRepositorioConfiguracaoImpressora
    {
        ConfiguracaoImpressoraEntity ObterConfiguracaoImpressora();
        void Salvar(ConfiguracaoImpressoraEntity entity);
    }
}
