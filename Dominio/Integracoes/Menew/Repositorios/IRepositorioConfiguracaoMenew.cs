/*
 * Storage contract for the Menew configuration: read the stored configuration and save one.
 */
using Dominio.Integracoes.Menew.Entidades;

namespace Dominio.Integracoes.Menew.Repositorios
{
    public interface IRepositorioConfiguracaoMenew
    {
        ConfiguracaoMenewEntity ObterConfiguracaoMenew();

        void Salvar(ConfiguracaoMenewEntity entity);
    }
}
