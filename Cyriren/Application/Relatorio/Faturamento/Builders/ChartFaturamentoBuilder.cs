/*
 * Turns revenue rows into LiveCharts data: one column chart each for total revenue, total weight and slips
 * issued, one column per row labelled with its Periodo, in the order the rows arrive. The value axis is written
 * as currency, kilos and whole numbers.
 */
using Dominio.Relatorio.Faturamento.Models;
using Dominio.Relatorio.Shared.Models;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyriren.Application.Relatorio.Faturamento.Builders
{
    public static class ChartFaturamentoBuilder
    {
        public static ChartDataModel FaturamentoTotal(List<FaturamentoModel> faturamentos)
        {
            var valores = new ChartValues<decimal>(faturamentos.Select(faturamento => faturamento.FaturamentoTotal));
            return Build(faturamentos, "Faturamento total", valores, value => value.ToString("C"));
        }

        public static ChartDataModel PesoTotalAferido(List<FaturamentoModel> faturamentos)
        {
            var valores = new ChartValues<decimal>(faturamentos.Select(faturamento => faturamento.PesoTotalAferido));
            return Build(faturamentos, "Peso total aferido (kg)", valores, value => value.ToString("N3"));
        }

        public static ChartDataModel QuantidadeComandasEmitidas(List<FaturamentoModel> faturamentos)
        {
            var valores = new ChartValues<int>(faturamentos.Select(faturamento => faturamento.QuantidadeComandasEmitidas));
            return Build(faturamentos, "Comandas emitidas", valores, value => value.ToString("N0"));
        }

        private static ChartDataModel Build(List<FaturamentoModel> faturamentos, string titulo, IChartValues valores, Func<double, string> formatter)
        {
            // Values and Labels come from the same list in the same order, so column i matches label i.
            var series = new ColumnSeries
            {
                Title = titulo,
                Values = valores
            };

            return new ChartDataModel
            {
                Labels = faturamentos.Select(faturamento => faturamento.Periodo).ToList(),
                YFormatter = formatter,
                SeriesCollection = new SeriesCollection { series }
            };
        }
    }
}
