/*
 * Stand-in for LiveCharts.Wpf 0.9: an axis of a CartesianChart, declared in XAML inside AxisX / AxisY. Labels name
 * the points of the X axis in order; LabelFormatter writes the values of the Y axis. It sits in the chart's logical
 * tree, so its bindings read the chart's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace LiveCharts.Wpf
{
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(
            nameof(Labels), typeof(IList<string>), typeof(Axis), new PropertyMetadata(null, Redesenhar));

        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register(
            nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis), new PropertyMetadata(null, Redesenhar));

        public IList<string> Labels
        {
            get { return (IList<string>) GetValue(LabelsProperty); }
            set { SetValue(LabelsProperty, value); }
        }

        public Func<double, string> LabelFormatter
        {
            get { return (Func<double, string>) GetValue(LabelFormatterProperty); }
            set { SetValue(LabelFormatterProperty, value); }
        }

        internal Chart Chart { get; set; }

        private static void Redesenhar(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Axis) d).Chart?.InvalidateVisual();
        }
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }
}
