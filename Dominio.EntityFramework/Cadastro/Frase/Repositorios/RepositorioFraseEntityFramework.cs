/*
 * Repository for FraseEntity over AppDbContext, covering lookup by Id, a random pick, filtered and
 * sorted listing, upsert and deletion. Writes only stage changes in the context, so persisting
 * them is up to whoever owns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Frase.Repositorios
{
    public class RepositorioFraseEntityFramework : IRepositorioFrase
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioFraseEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public FraseEntity ObterPorId(Guid id)
        {
            return _appDbContext.Frases.FirstOrDefault(f => f.Id == id);
        }

        public FraseEntity ObterFraseAleatoria()
        {
            // Every row is loaded with ToList first, then the rows are ordered by a fresh Guid
            // each, which shuffles them in memory. An empty table gives null.
            return _appDbContext.Frases.ToList().OrderBy(o => Guid.NewGuid()).FirstOrDefault();
        }

        public List<FraseEntity> ObterLista(bool apenasAtivas)
        {
            // Passing a null query skips the text filter.
            return ObterLista(null, apenasAtivas);
        }

        public List<FraseEntity> ObterLista(string query, bool apenasAtivas)
        {
            var queryable = _appDbContext.Frases.AsQueryable();

            // Both sides are lowercased, so the search ignores case. For example, "ana" matches an
            // Autor of "Ana" or any Descricao containing "ANA". Either field is enough for a
            // match.
            if (!string.IsNullOrEmpty(query))
            {
                queryable = queryable.Where(w => w.Autor.ToLower().Contains(query.ToLower())
                                                 || w.Descricao.ToLower().Contains(query.ToLower()));
            }

            if (apenasAtivas)
            {
                queryable = queryable.Where(w => w.Ativo);
            }

            // The result is sorted by lowercased Autor and then by lowercased Descricao, so that
            // case does not affect the order.
            return queryable
                .OrderBy(o => o.Autor.ToLower())
                .ThenBy(t => t.Descricao.ToLower())
                .ToList();
        }

        public void Salvar(FraseEntity entity)
        {
            // Find checks entities the context already tracks before querying. When the Id is
            // unknown the entity is added, and otherwise its values are copied onto the tracked
            // instance.
            var entityDb = _appDbContext.Frases.Find(entity.Id);

            if (entityDb == null)
            {
                _appDbContext.Frases.Add(entity);
            }
            else
            {
                _appDbContext.Entry(entityDb).CurrentValues.SetValues(entity);
            }
        }

        public void Excluir(Guid id)
        {
            var entity = _appDbContext.Frases.Find(id);
            // An Id that does not exist is ignored, and no error is raised.
            if (entity != null)
            {
                _appDbContext.Frases.Remove(entity);
            }
        }

        public void ExcluirTudo()
        {
            // All rows are loaded and marked for removal one at a time. Nothing is deleted until
            // the context saves.
            var frases = _appDbContext.Frases.ToList();
            foreach (var frase in frases)
            {
                _appDbContext.Frases.Remove(frase);
            }
        }
    }
}
