/*
 * Builds revenue reports from weighings. One method gives totals per period within a date range;
 * the other gives the top three months of the current year by revenue. Both load the matching rows
 * with ToList before grouping, because the grouping keys come from DateTime.ToString and Total is
 * not mapped, and neither can run in the database. The keys are strings formatted with the current
 * culture.
 */
using System.Collections.Generic;
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.Relatorio.Faturamento.Enums;
using Dominio.Relatorio.Faturamento.Models;
using Dominio.Relatorio.Faturamento.QueryCommands;
using Dominio.Relatorio.Faturamento.Repositorios;
using Cyriren.Legacy.StringExtensions;

namespace Dominio.EntityFramework.Relatorio.Faturamento.Repositorios
{
    public class RepositorioFaturamentoEntityFramework : IRepositorioFaturamento
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioFaturamentoEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public List<FaturamentoModel> ObterFaturamento(FaturamentoQueryCommand queryCommand)
        {
            // Day grouping uses the current culture's short date pattern. Any grouping other than
            // day, month or year falls back to month.
            var format = "d";

            if (queryCommand.TipoAgrupamento == TipoAgrupamento.Dia)
            {
                format = "d";
            }
            else if (queryCommand.TipoAgrupamento == TipoAgrupamento.Mes)
            {
                format = "MM/yyyy";
            }
            else if (queryCommand.TipoAgrupamento == TipoAgrupamento.Ano)
            {
                format = "yyyy";
            }
            else
            {
                format = "MM/yyyy";
            }
            
            // Rows are sorted by date before grouping, and GroupBy keeps groups in the order of
            // their first element. So periods come out in time order even though their keys are
            // strings like "MM/yyyy".
            return _appDbContext.Pesagens
                .Where(w => w.Data >= queryCommand.Inicio && w.Data <= queryCommand.Fim)
                .OrderBy(o => o.Data)
                .ToList()
                .GroupBy(g => g.Data.ToString(format))
                .Select(grouping => new FaturamentoModel
                {
                    Periodo = grouping.Key,
                    QuantidadeComandasEmitidas = grouping.Count(),
                    PesoTotalAferido = grouping.Sum(s => s.PesoAferido),
                    FaturamentoTotal = grouping.Sum(s => s.Total)
                })
                .ToList();
        }

        public List<FaturamentoModel> ObterRanking()
        {
            // Starts on 1 January of the current year with no upper bound, so weighings dated
            // later are included too.
            var inicio = new System.DateTime(System.DateTime.Now.Year, 1, 1);

            // Groups by the full month name in the current culture, with its first letter
            // upper-cased. Take(3) returns fewer than three entries when fewer months have
            // weighings.
            return _appDbContext.Pesagens
                .Where(w => w.Data >= inicio)
                .ToList()
                .GroupBy(g => g.Data.ToString("MMMM").FirstCharToUpper())
                .Select(grouping => new FaturamentoModel
                {
                    Periodo = grouping.Key,
                    QuantidadeComandasEmitidas = grouping.Count(),
                    PesoTotalAferido = grouping.Sum(s => s.PesoAferido),
                    FaturamentoTotal = grouping.Sum(s => s.Total)
                })
                .OrderByDescending(o => o.FaturamentoTotal)
                .Take(3)
                .ToList();
        }
    }
}
