/*
 * Builds two weighing-flow reports over the Pesagens rows whose Data lies between Inicio and Fim,
 * both ends inclusive: one groups by hour of day, the other by day of week. Each method filters in
 * the database, loads the matching rows, then groups and sums in memory. An empty result is
 * returned as is. Otherwise missing slots are padded with zero-valued rows and the list is sorted
 * by slot.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.Relatorio.FluxoPesagens.Models;
using Dominio.Relatorio.FluxoPesagens.QueryCommands;
using Dominio.Relatorio.FluxoPesagens.Repositorios;

namespace Dominio.EntityFramework.Relatorio.FluxoPesagens.Repositorios
{
    public class RepositorioFluxoPesagensEntityFramework : IRepositorioFluxoPesagens
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioFluxoPesagensEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public List<FluxoPesagensPorHoraModel> ObterFluxoPesagensPorHora(FluxoPesagensQueryCommand queryCommand)
        {
            // ToList loads the rows, so the grouping by Data.Hour and Data.Date below runs in
            // memory.
            var pesagemQuery = _appDbContext.Pesagens.Where(w => w.Data >= queryCommand.Inicio && w.Data <= queryCommand.Fim).ToList();
            // QuantidadeDiasAvaliados counts distinct calendar dates in the hour, so three
            // weighings at 10h on one day add one day but three comandas.
            var resultado = pesagemQuery.GroupBy(g => g.Data.Hour).Select(grouping => new FluxoPesagensPorHoraModel()
            {
                Horario = grouping.Key,
                QuantidadeDiasAvaliados = grouping.GroupBy(g => g.Data.Date).Count(),
                QuantidadeComandasEmitidas = grouping.Count(),
                PesoTotalAferido = grouping.Sum(w => w.PesoAferido),
                FaturamentoTotal = grouping.Sum(w => w.Total)
            }).ToList();
            // This returns before Min and Max run, since both throw on an empty list.
            if (resultado.Count == 0)
                return resultado;
            // The window widens by two hours on each side and is clamped to 0..23. For example,
            // data only at 11h and 14h gives 9..16, which adds 9, 10, 12, 13, 15 and 16 as rows
            // with default values.
            var menorInteiro = Math.Max(resultado.Min(item => item.Horario) - 2, 0);
            var maiorInteiro = Math.Min(resultado.Max(item => item.Horario) + 2, 23);
            for (int horario = menorInteiro; horario <= maiorInteiro; horario++)
            {
                if (!resultado.Any(item => item.Horario == horario))
                {
                    resultado.Add(new FluxoPesagensPorHoraModel() { Horario = horario });
                }
            }
            // Padding rows were appended at the end, so this sort restores hour order.
            return resultado.OrderBy(item => item.Horario).ToList();
        }

        public List<FluxoPesagensPorDiaSemanaModel> ObterFluxoPesagensPorDiaSemana(FluxoPesagensQueryCommand queryCommand)
        {
            var pesagemQuery = _appDbContext.Pesagens.Where(w => w.Data >= queryCommand.Inicio && w.Data <= queryCommand.Fim).ToList();
            var resultado = pesagemQuery.GroupBy(g => g.Data.DayOfWeek).Select(grouping => new FluxoPesagensPorDiaSemanaModel()
            {
                DiaSemana = grouping.Key,
                QuantidadeDiasAvaliados = grouping.GroupBy(g => g.Data.Date).Count(),
                QuantidadeComandasEmitidas = grouping.Count(),
                PesoTotalAferido = grouping.Sum(w => w.PesoAferido),
                FaturamentoTotal = grouping.Sum(w => w.Total)
            }).ToList();
            if (resultado.Count == 0)
                return resultado;
            // Every one of the seven days is filled, with no window as in the hourly report.
            foreach (var dayOfWeek in Enum.GetValues(typeof(DayOfWeek)))
            {
                if (!resultado.Any(item => item.DiaSemana == (DayOfWeek)dayOfWeek))
                {
                    resultado.Add(new FluxoPesagensPorDiaSemanaModel() { DiaSemana = (DayOfWeek)dayOfWeek });
                }
            }
            // Ordering by the enum value runs from Sunday (0) to Saturday (6).
            return resultado.OrderBy(item => item.DiaSemana).ToList();
        }
    }
}
