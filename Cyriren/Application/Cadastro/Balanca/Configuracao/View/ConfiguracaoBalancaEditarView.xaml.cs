/*
 * Code-behind that gives the scale configuration screen its own view model.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Balanca.Configuracao.ViewModel;

namespace Cyriren.Application.Cadastro.Balanca.Configuracao.View
{
    public partial class ConfiguracaoBalancaEditarView : UserControl
    {
        public ConfiguracaoBalancaEditarView()
        {
            // The DataContext is set before InitializeComponent, so the XAML bindings already find
            // the view model when they are created.
            DataContext = new ConfiguracaoBalancaEditarViewModel();
            InitializeComponent();
        }
    }
}
