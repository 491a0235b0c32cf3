/*
 * Queries, adds and removes weighings on the shared context without saving, so the caller must
 * commit the changes. The period filter includes both ends, so a fim at midnight leaves out the
 * rest of that day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Repositorios;

namespace Dominio.EntityFramework.Operacional.Pesagem.Repositorios
{
    public class RepositorioPesagemEntityFramework : IRepositorioPesagem
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioPesagemEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public List<PesagemEntity> ObterPesagens(DateTime inicio, DateTime fim)
        {
            return _appDbContext.Pesagens
                .Where(w => w.Data >= inicio && w.Data <= fim)
                .ToList();
        }

        public void Salvar(PesagemEntity entity)
        {
            _appDbContext.Pesagens.Add(entity);
        }

        public void Excluir(Guid id)
        {
            // Reuses the list overload so single and batch deletes take the same path.
            Excluir(new List<Guid>() {id});
        }

        public void Excluir(List<Guid> ids)
        {
            // Contains on the id list becomes an IN clause. Ids with no matching row are ignored,
            // and an empty list removes nothing.
            var pesagens = _appDbContext.Pesagens
                .Where(w => ids.Contains(w.Id))
                .ToList();
            
            foreach (var pesagem in pesagens)
            {
                _appDbContext.Pesagens.Remove(pesagem);
            }
        }
    }
}
