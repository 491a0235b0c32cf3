/*
 * Stand-in for LiveCharts.Wpf 0.9: the chart controls. Each draws its Series itself (no animation, tooltip or
 * zoom): the series titles in lines on top, then a CartesianChart draws steps and bars over the points
 * named by its X axis labels with a value scale on the left, and a PieChart draws one slice per series sized by
 * the sum of its values. A new SeriesCollection, or a series added to or removed from it, redraws the chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LiveCharts.Wpf
{
    public abstract class Chart : FrameworkElement
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(Chart), new PropertyMetadata(null, SeriesAlterada));

        private static readonly Brush[] Cores =
        {
            Congelar(Color.FromRgb(0x21, 0x96, 0xF3)), Congelar(Color.FromRgb(0xF4, 0x43, 0x36)),
            Congelar(Color.FromRgb(0xFF, 0xC1, 0x07)), Congelar(Color.FromRgb(0x4C, 0xAF, 0x50)),
            Congelar(Color.FromRgb(0x9C, 0x27, 0xB0)), Congelar(Color.FromRgb(0x60, 0x7D, 0x8B)),
            Congelar(Color.FromRgb(0xFF, 0x57, 0x22)), Congelar(Color.FromRgb(0x00, 0x96, 0x88))
        };

        protected Chart()
        {
            ClipToBounds = true;
        }

        public SeriesCollection Series
        {
            get { return (SeriesCollection) GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        protected List<ISeriesView> SeriesVisiveis => Series?.Where(s => s != null).ToList() ?? new List<ISeriesView>();

        protected static Brush Cor(int indice) => Cores[indice % Cores.Length];

        protected static List<double> Valores(ISeriesView series)
        {
            return series.Values?.Cast<object>().Select(v => Convert.ToDouble(v, CultureInfo.InvariantCulture)).ToList()
                   ?? new List<double>();
        }

        protected FormattedText Texto(string texto, double tamanho = 11)
        {
            return new FormattedText(texto ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), tamanho, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        /// <summary>Draws the series titles in lines across the top and gives the height they take.</summary>
        protected double DesenharLegenda(DrawingContext dc, List<ISeriesView> series)
        {
            // Series titles are drawn here whenever there is at least one series; in LiveCharts a
            // chart shows no legend unless LegendLocation is set, since its default is None.
            double x = 0, y = 0;
            for (var i = 0; i < series.Count; i++)
            {
                var texto = Texto(series[i].Title);
                if (x > 0 && x + 14 + texto.Width > ActualWidth)
                {
                    x = 0;
                    y += 18;
                }
                dc.DrawRectangle(Cor(i), null, new Rect(x, y + 4, 10, 10));
                dc.DrawText(texto, new Point(x + 14, y + 1));
                x += 14 + texto.Width + 12;
            }
            return series.Count > 0 ? y + 22 : 0;
        }

        private static Brush Congelar(Color cor)
        {
            var brush = new SolidColorBrush(cor);
            brush.Freeze();
            return brush;
        }

        private static void SeriesAlterada(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (Chart) d;
            if (e.OldValue is SeriesCollection antiga)
                antiga.CollectionChanged -= chart.SeriesCollectionAlterada;
            if (e.NewValue is SeriesCollection nova)
                nova.CollectionChanged += chart.SeriesCollectionAlterada;
            chart.InvalidateVisual();
        }

        private void SeriesCollectionAlterada(object sender, NotifyCollectionChangedEventArgs e)
        {
            InvalidateVisual();
        }
    }

    public class CartesianChart : Chart
    {
        private const double MargemEsquerda = 70;
        private const double MargemInferior = 24;
        private const int Divisoes = 5;

        public CartesianChart()
        {
            AxisX = new AxesCollection();
            AxisY = new AxesCollection();
            AxisX.CollectionChanged += EixosAlterados;
            AxisY.CollectionChanged += EixosAlterados;
        }

        public AxesCollection AxisX { get; }

        public AxesCollection AxisY { get; }

        protected override IEnumerator LogicalChildren => AxisX.Concat(AxisY).GetEnumerator();

        protected override void OnRender(DrawingContext dc)
        {
            var series = SeriesVisiveis;
            var legenda = DesenharLegenda(dc, series);
            var area = new Rect(MargemEsquerda, legenda + 8, ActualWidth - MargemEsquerda - 8,
                ActualHeight - legenda - 8 - MargemInferior);
            if (area.Width <= 0 || area.Height <= 0)
                return;

            var valores = series.Select(Valores).ToList();
            var todos = valores.SelectMany(v => v).ToList();
            var maximo = Math.Max(0, todos.DefaultIfEmpty().Max());
            var minimo = Math.Min(0, todos.DefaultIfEmpty().Min());
            if (maximo - minimo <= 0)
                maximo = minimo + 1;
            double Y(double valor) => area.Bottom - (valor - minimo) / (maximo - minimo) * area.Height;

            // Value scale on the left, written by the first Y axis' formatter.
            var formatador = AxisY.FirstOrDefault()?.LabelFormatter ?? (v => Math.Round(v, 2).ToString(CultureInfo.CurrentCulture));
            var grade = new Pen(Brushes.LightGray, 1);
            for (var i = 0; i <= Divisoes; i++)
            {
                var valor = minimo + (maximo - minimo) * i / Divisoes;
                dc.DrawLine(grade, new Point(area.Left, Y(valor)), new Point(area.Right, Y(valor)));
                var texto = Texto(formatador(valor));
                dc.DrawText(texto, new Point(area.Left - texto.Width - 6, Y(valor) - texto.Height / 2));
            }

            // One slot per point; the first X axis' labels name the slots in order.
            var pontos = Math.Max(1, valores.Select(v => v.Count).DefaultIfEmpty().Max());
            var largura = area.Width / pontos;
            var rotulos = AxisX.FirstOrDefault()?.Labels;
            for (var i = 0; i < pontos; i++)
            {
                // Without Labels this stub numbers the slots from 1, while LiveCharts writes each
                // point's index, which starts at 0.
                var rotulo = rotulos != null && i < rotulos.Count ? rotulos[i] : (i + 1).ToString(CultureInfo.CurrentCulture);
                var texto = Texto(rotulo);
                if (texto.Width <= largura || i % (int) Math.Ceiling(texto.Width / largura) == 0)
                    dc.DrawText(texto, new Point(area.Left + largura * i + (largura - texto.Width) / 2, area.Bottom + 4));
            }

            var colunas = series.Where(s => s is ColumnSeries).ToList();
            for (var s = 0; s < series.Count; s++)
            {
                var pen = new Pen(Cor(s), 2);
                if (series[s] is ColumnSeries)
                {
                    var larguraColuna = largura * 0.8 / colunas.Count;
                    var deslocamento = largura * 0.1 + larguraColuna * colunas.IndexOf(series[s]);
                    for (var i = 0; i < valores[s].Count; i++)
                    {
                        var topo = Y(Math.Max(0, valores[s][i]));
                        var base0 = Y(Math.Min(0, valores[s][i]));
                        dc.DrawRectangle(Cor(s), null, new Rect(area.Left + largura * i + deslocamento, topo, larguraColuna, base0 - topo));
                    }
                    continue;
                }

                // Steps: each point is a level across its slot, joined upright to the next.
                var geometria = new StreamGeometry();
                using (var ctx = geometria.Open())
                {
                    for (var i = 0; i < valores[s].Count; i++)
                    {
                        var esquerda = new Point(area.Left + largura * i, Y(valores[s][i]));
                        if (i == 0)
                            ctx.BeginFigure(esquerda, false, false);
                        else
                            ctx.LineTo(esquerda, true, false);
                        ctx.LineTo(new Point(area.Left + largura * (i + 1), Y(valores[s][i])), true, false);
                    }
                }
                geometria.Freeze();
                dc.DrawGeometry(null, pen, geometria);
            }

            dc.DrawLine(new Pen(Brushes.Gray, 1), new Point(area.Left, area.Bottom), new Point(area.Right, area.Bottom));
        }

        private void EixosAlterados(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var eixo in e.OldItems?.Cast<Axis>() ?? Enumerable.Empty<Axis>())
            {
                RemoveLogicalChild(eixo);
                eixo.Chart = null;
            }
            foreach (var eixo in e.NewItems?.Cast<Axis>() ?? Enumerable.Empty<Axis>())
            {
                AddLogicalChild(eixo);
                eixo.Chart = this;
            }
            InvalidateVisual();
        }
    }

    public class PieChart : Chart
    {
        protected override void OnRender(DrawingContext dc)
        {
            var series = SeriesVisiveis;
            var legenda = DesenharLegenda(dc, series);

            var fatias = series.Select(s => Math.Max(0, Valores(s).Sum())).ToList();
            var total = fatias.Sum();
            var raio = Math.Min(ActualWidth, ActualHeight - legenda) / 2 - 8;
            if (total <= 0 || raio <= 0)
                return;

            var centro = new Point(ActualWidth / 2, legenda + (ActualHeight - legenda) / 2);
            Point NoCirculo(double angulo, double r) => new Point(centro.X + r * Math.Sin(angulo), centro.Y - r * Math.Cos(angulo));

            var inicio = 0d;
            for (var i = 0; i < fatias.Count; i++)
            {
                var angulo = fatias[i] / total * 2 * Math.PI;
                if (angulo >= 2 * Math.PI - 1e-9)
                {
                    dc.DrawEllipse(Cor(i), new Pen(Brushes.White, 1), centro, raio, raio);
                }
                else if (angulo > 0)
                {
                    var geometria = new StreamGeometry();
                    using (var ctx = geometria.Open())
                    {
                        ctx.BeginFigure(centro, true, true);
                        ctx.LineTo(NoCirculo(inicio, raio), true, false);
                        ctx.ArcTo(NoCirculo(inicio + angulo, raio), new Size(raio, raio), 0, angulo > Math.PI,
                            SweepDirection.Clockwise, true, false);
                    }
                    geometria.Freeze();
                    dc.DrawGeometry(Cor(i), new Pen(Brushes.White, 1), geometria);
                }

                if (angulo > 0 && series[i] is PieSeries pie && pie.DataLabels)
                {
                    var texto = Texto(Math.Round(fatias[i], 2).ToString(CultureInfo.CurrentCulture));
                    var ponto = NoCirculo(inicio + angulo / 2, raio * 0.65);
                    dc.DrawText(texto, new Point(ponto.X - texto.Width / 2, ponto.Y - texto.Height / 2));
                }
                inicio += angulo;
            }
        }
    }
}
