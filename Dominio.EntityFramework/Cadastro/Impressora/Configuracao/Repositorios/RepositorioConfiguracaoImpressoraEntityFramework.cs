/*
 * Treats the printer configuration as a single row. Reads return the first row or null when the
 * table is empty. Saving adds the entity when no row exists, and otherwise copies its values onto
 * the existing first row. Changes are only staged in the context.
 */
using System.Linq;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Repositorios
{
    public class RepositorioConfiguracaoImpressoraEntityFramework : IRepositorioConfiguracaoImpressora
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioConfiguracaoImpressoraEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public ConfiguracaoImpressoraEntity ObterConfiguracaoImpressora()
        {
            return _appDbContext.ConfiguracaoImpressora.FirstOrDefault();
        }

        public void Salvar(ConfiguracaoImpressoraEntity entity)
        {
            // The existing row is taken by position instead of by Id, so there can only ever be
            // one configuration that gets updated.
            var configuracaoEntity = _appDbContext.ConfiguracaoImpressora.FirstOrDefault();

            if (configuracaoEntity == null)
            {
                _appDbContext.ConfiguracaoImpressora.Add(entity);
            }
            else
            {
                _appDbContext.Entry(configuracaoEntity).CurrentValues.SetValues(entity);
            }
        }
    }
}
