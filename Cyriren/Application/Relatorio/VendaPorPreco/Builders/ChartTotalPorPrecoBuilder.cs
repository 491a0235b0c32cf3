/*
 * Turns report rows into a pie chart: one slice per row, titled with its description and sized by
 * its total, with data labels shown and the formatter rendering values as currency in the current
 * culture.
 */
using System.Collections.Generic;
using System.Linq;
using LiveCharts;
using LiveCharts.Wpf;
using Dominio.Relatorio.Shared.Models;
using Dominio.Relatorio.VendaPorPreco.Models;

namespace Cyriren.Application.Relatorio.VendaPorPreco.Builders {
    public static class ChartTotalPorPrecoBuilder {
        public static ChartDataModel Build(IEnumerable<VendaPorPrecoModel> models) {
            // A null sequence throws here; an empty one yields a chart with no slices.
            var items = models.Select(model => new PieSeries {
                Title = model.Descricao,
                Values = new ChartValues<decimal> { model.Total },
                DataLabels = true
            });

            var seriesCollection = new SeriesCollection();
            foreach (var item in items)
                seriesCollection.Add(item);

            return new ChartDataModel {
                YFormatter = value => value.ToString("C"),
                SeriesCollection = seriesCollection
            };
        }
    }
}
