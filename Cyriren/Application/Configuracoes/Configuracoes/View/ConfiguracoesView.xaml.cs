/*
 * Hosts the settings screen and binds it to its view model.
 */
using System.Windows;
using System.Windows.Controls;

using Cyriren.Application.Configuracoes.Configuracoes.ViewModel;


namespace Cyriren.Application.Configuracoes.Configuracoes.View
{
    /// <summary>
    /// Lógica interna para ConfiguracoesView.xaml
    /// </summary>
    public partial class ConfiguracoesView : UserControl
    {
        public ConfiguracoesView()
        {
            // The DataContext is set before InitializeComponent, so the XAML bindings find the
            // view model from the start.
            DataContext = new ConfiguracoesViewModel();

            InitializeComponent();
        }
    }
}
