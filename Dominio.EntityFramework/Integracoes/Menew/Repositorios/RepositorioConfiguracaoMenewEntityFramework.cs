/*
 * Reads and writes the Menew configuration through the shared context, treating the first row of
 * the table as the only one. Neither method saves, so the caller that owns the context must commit
 * the changes.
 */
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Integracoes.Menew.Repositorios;

namespace Dominio.EntityFramework.Integracoes.Menew.Repositorios
{
    public class RepositorioConfiguracaoMenewEntityFramework : IRepositorioConfiguracaoMenew
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioConfiguracaoMenewEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public ConfiguracaoMenewEntity ObterConfiguracaoMenew()
        {
            // An empty table falls back to the default entity instead of returning null.
            return _appDbContext.ConfiguracaoMenew.FirstOrDefault() ?? ConfiguracaoMenewEntity.Default;
        }

        public void Salvar(ConfiguracaoMenewEntity entity)
        {
            var existente = _appDbContext.ConfiguracaoMenew.FirstOrDefault();
            
            if (existente == null)
            {
                _appDbContext.ConfiguracaoMenew.Add(entity);
                return;
            }
            
            // Copies matching property values from the given entity onto the tracked row, so it
            // updates the existing row rather than adding a second one.
            _appDbContext.Entry(existente).CurrentValues.SetValues(entity);
        }
    }
}
