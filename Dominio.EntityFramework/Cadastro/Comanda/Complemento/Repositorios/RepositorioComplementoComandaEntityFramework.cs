/*
 * Implements IRepositorioComplementoComanda on the shared AppDbContext. It reads one entry by id,
 * lists all entries or only active ones, and stages inserts, updates and deletes. No method calls
 * SaveChanges, so writes take effect only when whoever owns the context saves it.
 */
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.EntityFramework.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EntityFramework.Cadastro.Comanda.Complemento.Repositorios
{
    public class RepositorioComplementoComandaEntityFramework : IRepositorioComplementoComanda
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioComplementoComandaEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public ComplementoComandaEntity ObterPorId(Guid id)
        {
            return _appDbContext.ComplementoComanda
                                .FirstOrDefault(f => f.Id == id);
        }

        /// <summary>
        /// Ties in Ordem are broken by lower-cased Titulo. For example, two entries with Ordem 1
        /// titled "beta" and "Alfa" come out as Alfa, then beta.
        /// </summary>
        public List<ComplementoComandaEntity> ObterLista()
        {
            return _appDbContext.ComplementoComanda
                                .AsQueryable()
                                .OrderBy(o => o.Ordem)
                                .ThenBy(o => o.Titulo.ToLower())
                                .ToList();
        }

        public List<ComplementoComandaEntity> Ativos()
        {
            return _appDbContext.ComplementoComanda
                                .AsQueryable()
                                .Where(w => w.Ativo)
                                .OrderBy(o => o.Ordem)
                                .ThenBy(o => o.Titulo.ToLower())
                                .ToList();
        }

        public void Salvar(ComplementoComandaEntity entity)
        {
            // Find looks at tracked entities before it queries, which makes this an upsert. A new
            // Id adds the passed object; an existing Id copies the incoming values onto the
            // tracked instance, and the passed object itself is not attached.
            var complementoComanda = _appDbContext.ComplementoComanda.Find(entity.Id);
            if (complementoComanda == null)
                _appDbContext.ComplementoComanda.Add(entity);
            else
                _appDbContext.Entry(complementoComanda).CurrentValues.SetValues(entity);
        }

        /// <summary>
        /// An id that matches nothing is ignored without error.
        /// </summary>
        public void Excluir(Guid id)
        {
            var complementoComanda = _appDbContext.ComplementoComanda.Find(id);
            if (complementoComanda != null)
                _appDbContext.ComplementoComanda.Remove(complementoComanda);
        }
    }
}
