/*
 * Turns a terminal model value into its picture for display. Convert returns null for anything
 * that is not a ModeloTerminal, and ImagemParaModelo maps each of the six models to its resource
 * image, converted to a BitmapImage. ConvertBack throws, so bindings that use this converter must
 * be one-way.
 */
using System;
using System.Windows.Media.Imaging;
using System.Globalization;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Cyriren.Legacy.ImageExtensions;
using Dominio.Resources;
using System.Windows.Data;

namespace Cyriren.Application.Cadastro.Terminal.Configuracao.Converters
{
    public class ImagemTerminalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !(value is ModeloTerminal terminal) ? null : ImagemParaModelo(terminal);
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        private static BitmapImage ImagemParaModelo(ModeloTerminal modelo)
        {
            switch (modelo)
            {
                case ModeloTerminal.Terminal01:
                    return Terminais.Terminal01.ToBitmapImage();
                case ModeloTerminal.Terminal02:
                    return Terminais.Terminal02.ToBitmapImage();
                case ModeloTerminal.Terminal03:
                    return Terminais.Terminal03.ToBitmapImage();
                case ModeloTerminal.Terminal04:
                    return Terminais.Terminal04.ToBitmapImage();
                case ModeloTerminal.Terminal05:
                    return Terminais.Terminal05.ToBitmapImage();
                case ModeloTerminal.Terminal06:
                    return Terminais.Terminal06.ToBitmapImage();
            }

            // A value outside the six named models, such as an undefined number cast to the enum,
            // yields no image.
            return null;
        }
    }
}
