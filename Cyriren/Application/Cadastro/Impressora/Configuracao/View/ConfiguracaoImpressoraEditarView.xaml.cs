/*
 * Creates the printer settings view and assigns it a new ConfiguracaoImpressoraEditarViewModel as
 * data context before the XAML loads, so bindings resolve against it from the start.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Impressora.Configuracao.ViewModel;

namespace Cyriren.Application.Cadastro.Impressora.Configuracao.View
{
    /// <summary>
    ///     Interaction logic for ConfiguracaoImpressoraEditarView.xaml
    /// </summary>
    public partial class ConfiguracaoImpressoraEditarView : UserControl
    {
        public ConfiguracaoImpressoraEditarView()
        {
            DataContext = new ConfiguracaoImpressoraEditarViewModel();
            InitializeComponent();
        }
    }
}
