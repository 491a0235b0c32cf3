/*
 * Reads and upserts the activation record through the shared context; neither method saves, so
 * changes reach the database only when the caller saves the context.
 */
using System.Linq;
using Dominio.Ativacao.Entidades;
using Dominio.Ativacao.Repositorios;
using Dominio.EntityFramework.Context;
using Cyriren.Helpers;

namespace Dominio.EntityFramework.Ativacao.Repositorios
{
    public class RepositorioAtivacaoEntityFramework : IRepositorioAtivacao
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioAtivacaoEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public AtivacaoEntity ObterAtivacao()
        {
            // Returns the row whose Id matches FingerPrint.Id, or null when no such row is stored.
            return _appDbContext.Ativacao.AsQueryable().FirstOrDefault(f => f.Id == FingerPrint.Id);
        }

        public void Salvar(AtivacaoEntity entity)
        {
            var entityATualizar = _appDbContext.Ativacao.Find(entity.Id);
            if (entityATualizar == null)
            {
                _appDbContext.Ativacao.Add(entity);
            }
            else
            {
                // For an existing row, copies the incoming scalar values onto the tracked instance
                // instead of attaching a second object with the same key.
                _appDbContext.Entry(entityATualizar).CurrentValues.SetValues(entity);
            }
        }
    }
}
