/*
 * Ticket add-ons screen: the list with its actions and, while one add-on is open, its edit form. It
 * creates its own view model and sets it as DataContext before InitializeComponent.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Comanda.Complemento.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Complemento.View
{
    public partial class ComplementoComandaView : UserControl
    {
        public ComplementoComandaView()
        {
            DataContext = new ComplementoComandaViewModel();
            InitializeComponent();
        }
    }
}
