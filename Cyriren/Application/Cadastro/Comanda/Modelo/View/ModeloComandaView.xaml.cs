/*
 * Ticket layouts screen: the list with its actions and, while one layout is open, its edit form. It
 * creates its own view model and sets it as DataContext before InitializeComponent.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Comanda.Modelo.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Modelo.View
{
    public partial class ModeloComandaView : UserControl
    {
        public ModeloComandaView()
        {
            DataContext = new ModeloComandaViewModel();
            InitializeComponent();
        }
    }
}
