/*
 * Implements IRepositorioModeloComanda on the shared AppDbContext. It uses the same upsert-by-Find
 * and delete-if-found pattern as the complement repository, but lists every template sorted only
 * by lower-cased title. Writes are staged and are persisted only when the context is saved
 * elsewhere.
 */
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Repositorios;
using Dominio.EntityFramework.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EntityFramework.Cadastro.Comanda.Modelo.Repositorios
{
    public class RepositorioModeloComandaEntityFramework : IRepositorioModeloComanda
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioModeloComandaEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public ModeloComandaEntity ObterPorId(Guid id)
        {
            return _appDbContext.ModelosComandas
                                .FirstOrDefault(f => f.Id == id);
        }

        public List<ModeloComandaEntity> ObterLista()
        {
            return _appDbContext.ModelosComandas
                                .AsQueryable()
                                .OrderBy(o => o.Titulo.ToLower())
                                .ToList();
        }

        public void Salvar(ModeloComandaEntity entity)
        {
            // An existing Id gets the incoming values copied onto the tracked instance; otherwise
            // the passed object is added.
            var modeloComanda = _appDbContext.ModelosComandas.Find(entity.Id);
            if (modeloComanda == null)
                _appDbContext.ModelosComandas.Add(entity);
            else
                _appDbContext.Entry(modeloComanda).CurrentValues.SetValues(entity);
        }

        public void Excluir(Guid id)
        {
            // An unknown id leaves the context unchanged.
            var modeloComanda = _appDbContext.ModelosComandas.Find(id);
            if (modeloComanda != null)
                _appDbContext.ModelosComandas.Remove(modeloComanda);
        }
    }
}
