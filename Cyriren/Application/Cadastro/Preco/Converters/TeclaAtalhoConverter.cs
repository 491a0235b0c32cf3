/*
 * Shows a shortcut key as text: a Key value becomes its KeyDescription, and any other value, null
 * included, is returned unchanged. ConvertBack throws, so only one-way bindings work.
 */
using Dominio.Cadastro.Preco.Extensions;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace Cyriren.Application.Cadastro.Preco.Converters
{
    public class TeclaAtalhoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Key key ? key.KeyDescription() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
