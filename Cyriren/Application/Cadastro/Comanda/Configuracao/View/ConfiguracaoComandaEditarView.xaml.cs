/*
 * Ticket settings screen: numbering, barcode, footer and extra products, with save, cancel and a
 * sample print. It creates its own view model and sets it as DataContext before
 * InitializeComponent.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Comanda.Configuracao.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Configuracao.View
{
    public partial class ConfiguracaoComandaEditarView : UserControl
    {
        public ConfiguracaoComandaEditarView()
        {
            DataContext = new ConfiguracaoComandaEditarViewModel();
            InitializeComponent();
        }
    }
}
