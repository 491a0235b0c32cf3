/*
 * Loads the comanda configuration with its products and model, and saves by replacing every stored
 * configuration rather than updating it; the deletions and the insert are only staged until the
 * caller saves the context.
 */
using System.Data.Entity;
using System.Linq;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Repositorios
{
    public class RepositorioConfiguracaoComandaEntityFramework : IRepositorioConfiguracaoComanda
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioConfiguracaoComandaEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public ConfiguracaoComandaEntity ObterConfiguracaoComanda()
        {
            return _appDbContext.ConfiguracaoComanda
                .AsQueryable()
                .Include(i => i.ProdutosAdicionaisComanda)
                .Include(i => i.ModeloComanda)
                .FirstOrDefault();
        }

        public void Salvar(ConfiguracaoComandaEntity entity)
        {
            ExcluirTudo();
            // Clearing the navigation keeps Add from also adding the referenced model as a new
            // row; the link is kept by ModeloComandaId.
            entity.ModeloComanda = null;
            _appDbContext.ConfiguracaoComanda.Add(entity);
            //atualiza a ordem a ser salva na tabela
            for (int i = 0; entity.ProdutosAdicionaisComanda != null && i < entity.ProdutosAdicionaisComanda.Count; i++)
            {
                entity.ProdutosAdicionaisComanda[i].Ordem = i;
            }
        }

        private void ExcluirTudo()
        {
            foreach (var entity in _appDbContext.ConfiguracaoComanda
                .Include(i => i.ProdutosAdicionaisComanda)
                .ToList())
            {
                // Takes First on each pass instead of using foreach, because marking an item
                // Deleted removes it from the collection; the loop ends when the list is empty.
                while (entity.ProdutosAdicionaisComanda != null && entity.ProdutosAdicionaisComanda.Count != 0)
                {
                    var itemEntity = entity.ProdutosAdicionaisComanda.First();
                    _appDbContext.Entry(itemEntity).State = EntityState.Deleted;
                }
                _appDbContext.Entry(entity).State = EntityState.Deleted;
            }
        }
    }
}
