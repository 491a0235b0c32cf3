/*
 * Summarises weighings by Descricao within an inclusive date range. For each description it counts
 * comandas and sums measured weight, quantity and total, then sorts the rows by revenue.
 */
using System.Collections.Generic;
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.Relatorio.VendaPorPreco.Models;
using Dominio.Relatorio.VendaPorPreco.QueryCommands;
using Dominio.Relatorio.VendaPorPreco.Repositorios;

namespace Dominio.EntityFramework.Relatorio.VendaPorPreco.Repositorios
{
    public class RepositorioVendaPorPrecoEntityFramework : IRepositorioVendaPorPreco
    {
        private readonly AppDbContext _context;

        public RepositorioVendaPorPrecoEntityFramework(AppDbContext context)
        {
            _context = context;
        }

        public List<VendaPorPrecoModel> ObterPesagens(VendaPorPrecoQueryCommand queryCommand)
        {
            // The date filter runs in the database, and ToList moves the grouping and sums into
            // memory. Rows sort by Total descending, and ties are broken by NumeroComandas
            // descending. For example, two descriptions totalling 50 with 3 and 5 comandas list
            // the 5-comanda one first.
            return _context.Pesagens
                .Where(w => w.Data >= queryCommand.Inicio && w.Data <= queryCommand.Fim)
                .ToList()
                .GroupBy(g => g.Descricao)
                .Select(e =>
                    new VendaPorPrecoModel()
                    {
                        Descricao = e.Key,
                        NumeroComandas = e.Count(),
                        PesoAferido = e.Sum(s => s.PesoAferido),
                        Quantidade = e.Sum(s => s.Quantidade),
                        Total = e.Sum(s => s.Total)
                    })
                .OrderByDescending(o => o.Total)
                .ThenByDescending(tb => tb.NumeroComandas)
                .ToList();
        }
    }
}
