/*
 * Shows a time of day kept as TimeSpan ticks (the time-slot lists and fields) as "HH:mm". Any other
 * value is returned unchanged. ConvertBack throws, so only one-way bindings work.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyriren.Application.Cadastro.Preco.Converters
{
    public class HorarioConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is long ticks ? new TimeSpan(ticks).ToString(@"hh\:mm") : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
