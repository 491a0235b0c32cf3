/*
 * Creates its own view model, which starts loading the terminal configuration at once, and sets it
 * as DataContext before InitializeComponent builds the bindings.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Terminal.Configuracao.ViewModel;

namespace Cyriren.Application.Cadastro.Terminal.Configuracao.View
{
    /// <summary>
    /// Interação lógica para ConfiguracaoTerminalEditarView.xaml
    /// </summary> 
    public partial class ConfiguracaoTerminalEditarView : UserControl
    {
        public ConfiguracaoTerminalEditarView()
        {
            DataContext = new ConfiguracaoTerminalEditarViewModel();
            InitializeComponent();
        }
    }
}
