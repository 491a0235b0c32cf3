/*
 * The program's entry: App.xaml opens the splash screen (its checks then open the main window) and merges the
 * ModernUI theme. Inside namespace Cyriren the bare name Application is the namespace Cyriren.Application, so the
 * base class is named in full. Every element takes the machine's culture, so bindings format and read numbers
 * (StringFormat=C, "59,90") as the rest of the program does.
 */
namespace Cyriren
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Markup;

    public partial class App : System.Windows.Application
    {
        static App()
        {
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }
    }
}
