/*
 * Reads and writes price records through the shared context, and every query goes through
 * Queryable so records come back with what IncludeDependencies loads. Save inserts or updates by
 * Id. When the saved record is marked as default, it also clears the default flag on every other
 * stored price. Changes are only staged here, so they reach the database when the unit of work
 * commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.EntityFramework.Cadastro.Preco.Extensions;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Preco.Repositorios
{
    public class RepositorioPrecoEntityFramework : IRepositorioPreco
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioPrecoEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        IQueryable<PrecoEntity> Queryable
        {
            get => _appDbContext.Precos.IncludeDependencies();
        }

        public PrecoEntity ObterPorId(Guid id)
        {
            return Queryable
                .FirstOrDefault(f => f.Id == id);
        }

        /// <summary>
        /// Loads every price into memory and returns the first one flagged as default. If none is
        /// flagged, it returns the first one in the list, and it returns null when the table is
        /// empty.
        /// </summary>
        public PrecoEntity ObterPrecoPadrao()
        {
            var lista = Queryable.ToList();

            return lista.FirstOrDefault(f => f.Padrao) ??
                   lista.FirstOrDefault();
        }

        public List<PrecoEntity> ObterLista()
        {
            return ObterLista(null);
        }

        /// <summary>
        /// The filter is case-insensitive because both sides are lowercased, and a null or empty
        /// query returns everything. Sorting descending on the bool puts the default price first,
        /// then the rest follow by lowercased title.
        /// </summary>
        public List<PrecoEntity> ObterLista(string query)
        {
            var predicado = Queryable;

            if (!string.IsNullOrEmpty(query))
            {
                predicado = predicado.Where(w => w.Titulo.ToLower().Contains(query.ToLower()));
            }

            return predicado
                .OrderByDescending(o => o.Padrao)
                .ThenBy(t => t.Titulo.ToLower())
                .ToList();
        }

        public void Salvar(PrecoEntity entity)
        {
            var entityDb = Queryable
                .FirstOrDefault(f => f.Id == entity.Id);

            if(entityDb == null)
            {
                _appDbContext.Precos.Add(entity);
            }
            else
            {
                // SetValues copies only scalar values onto the tracked row, so the time-slot
                // collection is merged separately by AtualizarHorarios.
                _appDbContext.Entry(entityDb).CurrentValues.SetValues(entity);
                entityDb.AtualizarHorarios(_appDbContext, entity.Horarios);
            }

            if (entity.Padrao)
            {
                DefinirPrecoComoPadrao(entity.Id);
            }
        }

        public void Excluir(Guid id)
        {
            var entityDb = Queryable.FirstOrDefault(f => f.Id == id);
            if (entityDb != null)
            {
                _appDbContext.Precos.Remove(entityDb);
            }
        }

        /// <summary>
        /// Enumerating the DbSet runs a database query, so a price that was only just added is not
        /// visited and keeps its own true flag.
        /// </summary>
        void DefinirPrecoComoPadrao(Guid precoId)
        {
            foreach (var preco in _appDbContext.Precos)
            {
                preco.Padrao = preco.Id == precoId;
            }
        }
    }
}
