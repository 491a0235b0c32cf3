/*
 * View for terminal model 03; it takes the shared TerminalViewModel as its data context before the
 * XAML is loaded.
 */
using System.Windows.Controls;
using Cyriren.Application.Operacional.Terminal.ViewModel;

namespace Cyriren.Application.Operacional.Terminal.View.Modelos
{
    /// <summary>
    /// Interação lógica para Terminal03View.xaml
    /// </summary>
    public partial class Terminal03View : UserControl
    {
        public Terminal03View(TerminalViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
