/*
 * Turns per-weekday weighing-flow rows into LiveCharts data: a step-line chart labelled with
 * DayName of DiaSemana, and a pie with one slice per row. Rows are plotted in the order they
 * arrive, so any sorting has to happen before these calls.
 */
using Dominio.Relatorio.FluxoPesagens.Models;
using Dominio.Relatorio.Shared.Models;
using LiveCharts;
using LiveCharts.Wpf;
using System.Collections.Generic;
using System.Linq;
using Cyriren.Legacy.DayOfWeekExtensions;

namespace Cyriren.Application.Relatorio.FluxoPesagens.Builders
{
    public static class ChartPesagensPorDiaSemanaBuilder
    {
        public static ChartDataModel QuantidadeMediaComandasEmitidas(List<FluxoPesagensPorDiaSemanaModel> pesagens)
        {
            var series = new StepLineSeries
            {
                Title = "Quantidade média de comandas",
                Values = new ChartValues<int>(pesagens.Select(pesagem => pesagem.QuantidadeMediaComandasEmitidas))
            };

            // Values and Labels come from the same list in the same order, so point i matches
            // label i; an empty list gives an empty chart, and a null list throws in Select.
            return new ChartDataModel
            {
                Labels = pesagens.Select(pesagem => pesagem.DiaSemana.DayName()).ToList(),
                SeriesCollection = new SeriesCollection { series }
            };
        }

        public static ChartDataModel FaturamentoTotal(IEnumerable<FluxoPesagensPorDiaSemanaModel> pesagens)
        {
            // Each row becomes its own PieSeries holding a single value, so each slice is named by
            // its series Title and no Labels are needed; DataLabels prints the value on the slice.
            var series = pesagens.Select(pesagem =>
                new PieSeries
                {
                    Title = pesagem.DiaSemana.DayName(),
                    Values = new ChartValues<decimal> { pesagem.FaturamentoTotal },
                    DataLabels = true
                });

            var seriesCollection = new SeriesCollection();
            foreach (var item in series)
                seriesCollection.Add(item);

            return new ChartDataModel()
            {
                SeriesCollection = seriesCollection
            };
        }
    }
}
