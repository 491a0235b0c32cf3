/*
 * View for terminal model 05; it takes the shared TerminalViewModel as its data context before the
 * XAML is loaded.
 */
using System.Windows.Controls;
using Cyriren.Application.Operacional.Terminal.ViewModel;

namespace Cyriren.Application.Operacional.Terminal.View.Modelos
{
    /// <summary>
    /// Interação lógica para Terminal05View.xaml
    /// </summary>
    public partial class Terminal05View : UserControl
    {
        public Terminal05View(TerminalViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
