/*
 * Treats the terminal configuration as a single row. Reads return the first row or null, and
 * saving either adds the given entity when no row exists or copies its values onto the first
 * existing row.
 */
using System.Linq;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.Cadastro.Terminal.Configuracao.Repositorios;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Repositorios
{
    public class RepositorioConfiguracaoTerminalEntityFramework : IRepositorioConfiguracaoTerminal
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioConfiguracaoTerminalEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        } 
                
        public ConfiguracaoTerminalEntity ObterConfiguracaoTerminal()
        {
            return _appDbContext.ConfiguracaoTerminal.FirstOrDefault();
        }

        public void Salvar(ConfiguracaoTerminalEntity entity)
        {
            var entityDb = _appDbContext.ConfiguracaoTerminal.FirstOrDefault();
            if(entityDb == null)
            {
                _appDbContext.ConfiguracaoTerminal.Add(entity);
            }
            else
            {
                // This overwrites the stored row's scalar values, and they are written only when
                // the unit of work calls Commit.
                _appDbContext.Entry(entityDb).CurrentValues.SetValues(entity);
            }
        }
    }
}
