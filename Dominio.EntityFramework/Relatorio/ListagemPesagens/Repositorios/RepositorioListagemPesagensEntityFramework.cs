/*
 * Returns the weighing entities whose Data lies between Inicio and Fim, both ends inclusive,
 * without projection or grouping.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Relatorio.ListagemPesagens.QueryCommands;
using Dominio.Relatorio.ListagemPesagens.Repositorios;

namespace Dominio.EntityFramework.Relatorio.ListagemPesagens.Repositorios
{
    public class RepositorioListagemPesagensEntityFramework : IRepositorioListagemPesagens
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioListagemPesagensEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public List<PesagemEntity> ObterPesagens(ListagemPesagensQueryCommand queryCommand)
        {
            // The filter runs in the database. With no OrderBy, row order is whatever the provider
            // returns.
            return _appDbContext.Pesagens.Where(w => w.Data >= queryCommand.Inicio && w.Data <= queryCommand.Fim).ToList();
        }
    }
}
