/*
 * View for terminal model 02; it takes the shared TerminalViewModel as its data context before the
 * XAML is loaded.
 */
using System.Windows.Controls;
using Cyriren.Application.Operacional.Terminal.ViewModel;

namespace Cyriren.Application.Operacional.Terminal.View.Modelos
{
    /// <summary>
    /// Interação lógica para Terminal02View.xaml
    /// </summary>
    public partial class Terminal02View : UserControl
    {
        public Terminal02View(TerminalViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
