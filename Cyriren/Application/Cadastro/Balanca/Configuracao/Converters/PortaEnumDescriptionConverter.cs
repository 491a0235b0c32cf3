/*
 * Binding converter that shows a port enum's description and adds a check mark when a serial port
 * with the same name is present on the machine. The port names are read once, when the converter
 * is constructed.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Windows.Data;
using Cyriren.Legacy.EnumExtensions;

namespace Cyriren.Application.Cadastro.Balanca.Configuracao.Converters
{
    public class PortaEnumDescriptionConverter : IValueConverter
    {
        private readonly string[] _ports;

        public PortaEnumDescriptionConverter()
        {
            // This is a snapshot; ports that are connected later are not marked until a new
            // converter is created.
            _ports = SerialPort.GetPortNames();
        }

        object IValueConverter.Convert(object value,
                                       Type targetType,
                                       object parameter,
                                       CultureInfo culture)
        {
            var e = value as Enum;

            if (e == null)
            {
                // Values that are not enums, including null, are passed through unchanged.
                return value;
            }

            var description = e.Description();

            // The enum name is matched without regard to case. For example, a value named COM3
            // matches a port reported as "com3", and the result becomes the description followed
            // by " ✔".
            var contains = _ports.Contains(e.ToString(), StringComparer.CurrentCultureIgnoreCase);

            return description + (contains ? " ✔" : string.Empty);
        }

        object IValueConverter.ConvertBack(object value,
                                           Type targetType,
                                           object parameter,
                                           CultureInfo culture)
        {
            // Converting back always returns an empty string, no matter what input it gets.
            return string.Empty;
        }
    }
}
