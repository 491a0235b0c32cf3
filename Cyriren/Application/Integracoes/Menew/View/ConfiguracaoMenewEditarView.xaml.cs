/*
 * Editing view for the Menew integration settings; it creates its own view model directly, not
 * through injection, and binds it before loading the XAML.
 */
using System.Windows.Controls;
using Cyriren.Application.Integracoes.Menew.ViewModel;

namespace Cyriren.Application.Integracoes.Menew.View
{
    /// <summary>
    /// Interação lógica para ConfiguracaoMenewEditarView.xaml
    /// </summary>
    public partial class ConfiguracaoMenewEditarView : UserControl
    {
        public ConfiguracaoMenewEditarView()
        {
            DataContext = new ConfiguracaoMenewEditarViewModel();
            InitializeComponent();
        }
    }
}
