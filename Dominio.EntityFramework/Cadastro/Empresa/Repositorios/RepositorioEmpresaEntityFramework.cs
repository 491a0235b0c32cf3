/*
 * Keeps the company record as a single row: reads return the first row, and saving either adds the
 * given entity when the table is empty or copies its values onto that existing row. Changes are
 * only staged in the context, and nothing here calls SaveChanges.
 */
using System.Linq;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Empresa.Repositorios
{
    public class RepositorioEmpresaEntityFramework : IRepositorioEmpresa
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioEmpresaEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public EmpresaEntity ObterEmpresa()
        {
            return _appDbContext.Empresa.FirstOrDefault();
        }

        public void Salvar(EmpresaEntity entity)
        {
            // The row is located with FirstOrDefault rather than by key, so the incoming entity's
            // Id is not used to pick the row.
            var empresaEntity = _appDbContext.Empresa.FirstOrDefault();

            if (empresaEntity == null)
            {
                _appDbContext.Empresa.Add(entity);
            }
            else
            {
                _appDbContext.Entry(empresaEntity).CurrentValues.SetValues(entity);
            }
        }
    }
}
