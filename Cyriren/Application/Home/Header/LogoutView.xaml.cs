/*
 * Title link "Logout": the main window's menu goes back to the one of no profile (GerarMenu).
 */
using System.Windows.Controls;
using Cyriren.Windows;

namespace Cyriren.Application.Home.Header
{
    public partial class LogoutView : UserControl
    {
        public LogoutView()
        {
            InitializeComponent();

            ((MainWindow) System.Windows.Application.Current.MainWindow)?.GerarMenu();
        }
    }
}
