/*
 * Shows a XAML-defined layout whose bindings read from a view model created anew for each control
 * instance.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Aparencia.ViewModel;

namespace Cyriren.Application.Cadastro.Aparencia.View
{
    public partial class ConfiguracaoAparenciaView : UserControl
    {
        public ConfiguracaoAparenciaView()
        {
            // Builds the element tree before the view model is attached as its data context.
            InitializeComponent();
            DataContext = new ConfiguracaoAparenciaViewModel();
        }
    }
}
