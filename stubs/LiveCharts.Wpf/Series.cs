/*
 * Stand-in for LiveCharts.Wpf 0.9: the series kinds the report screens build. A CartesianChart draws a StepLineSeries
 * as steps and a ColumnSeries as bars; a PieChart draws each PieSeries as one slice.
 */
namespace LiveCharts.Wpf
{
    public abstract class Series : ISeriesView
    {
        public string Title { get; set; }

        public IChartValues Values { get; set; }
    }

    public class StepLineSeries : Series
    {
    }

    public class ColumnSeries : Series
    {
    }

    public class PieSeries : Series
    {
        /// <summary>Writes the value on its slice.</summary>
        public bool DataLabels { get; set; }
    }
}
