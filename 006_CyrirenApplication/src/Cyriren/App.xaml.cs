/*
 * The program's entry: App.xaml opens the splash screen (its checks then open the main window) and merges the
 * ModernUI theme. Inside namespace Cyriren the bare name Application is the namespace Cyriren.Application, so the
 * base class is named in full.
 */
namespace Cyriren
{
    public partial class App : System.Windows.Application
    {
    }
}
