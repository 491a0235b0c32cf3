/*
 * Bundles what a LiveCharts chart needs: the series, the category labels and a formatter that
 * turns Y values into text.
 */
using LiveCharts;
using System;
using System.Collections.Generic;

namespace Dominio.Relatorio.Shared.Models
{
    public class ChartDataModel
    {
        public Func<double, string> YFormatter { get; set; }
        public List<string> Labels { get; set; }
        public SeriesCollection SeriesCollection { get; set; }
    }
}
