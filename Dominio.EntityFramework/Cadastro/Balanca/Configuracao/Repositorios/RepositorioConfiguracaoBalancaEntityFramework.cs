/*
 * Reads and upserts the single scale configuration row; Salvar only stages changes in the context,
 * which the caller must save.
 */
using System.Linq;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Repositorios;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Repositorios
{
    public class RepositorioConfiguracaoBalancaEntityFramework : IRepositorioConfiguracaoBalanca
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioConfiguracaoBalancaEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        #region IRepositorioConfiguracaoBalanca

        public ConfiguracaoBalancaEntity ObterConfiguracaoBalanca()
        {
            // Takes the first row without ordering, so it presumes a single row exists; with an
            // empty table it returns null.
            return _appDbContext.ConfiguracaoBalanca.AsQueryable().FirstOrDefault();
        }

        public void Salvar(ConfiguracaoBalancaEntity entity)
        {
            // Find checks entities already tracked by the context before querying the database by
            // key.
            var entityATualizar = _appDbContext.ConfiguracaoBalanca.Find(entity.Id);
            if (entityATualizar == null)
            {
                _appDbContext.ConfiguracaoBalanca.Add(entity);
            }
            else
            {
                _appDbContext.Entry(entityATualizar).CurrentValues.SetValues(entity);
            }
        }

        #endregion
    }
}
