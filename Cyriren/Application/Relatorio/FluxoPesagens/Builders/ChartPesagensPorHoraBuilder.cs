/*
 * Builds the same two chart shapes as the weekday builder, but for per-hour rows. Each point or
 * slice is labelled with its Horario, read as hours and formatted as a clock time.
 */
using Dominio.Relatorio.FluxoPesagens.Models;
using Dominio.Relatorio.Shared.Models;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyriren.Application.Relatorio.FluxoPesagens.Builders
{
    public static class ChartPesagensPorHoraBuilder
    {
        public static ChartDataModel QuantidadeMediaComandasEmitidas(List<FluxoPesagensPorHoraModel> pesagens)
        {
            var series = new StepLineSeries
            {
                Title = "Quantidade média de comandas",
                Values = new ChartValues<int>(pesagens.Select(pesagem => pesagem.QuantidadeMediaComandasEmitidas))
            };

            return new ChartDataModel
            {
                Labels = pesagens.Select(pesagem => TimeSpan.FromHours(pesagem.Horario).ToString(@"hh\:mm")).ToList(),
                SeriesCollection = new SeriesCollection { series }
            };
        }

        public static ChartDataModel FaturamentoTotal(IEnumerable<FluxoPesagensPorHoraModel> pesagens)
        {
            // One single-value PieSeries per row, titled with the same hh:mm text as the line
            // chart labels, so both charts name an hour the same way.
            var series = pesagens.Select(pesagem =>
                new PieSeries
                {
                    Title = TimeSpan.FromHours(pesagem.Horario).ToString(@"hh\:mm"),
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
