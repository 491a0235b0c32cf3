/*
 * Price tables screen: the list with its actions and, while one table is open, its edit form. It
 * creates its own view model and sets it as DataContext before InitializeComponent.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Preco.ViewModel;

namespace Cyriren.Application.Cadastro.Preco.View
{
    public partial class PrecoView : UserControl
    {
        public PrecoView()
        {
            DataContext = new PrecoViewModel();
            InitializeComponent();
        }
    }
}
