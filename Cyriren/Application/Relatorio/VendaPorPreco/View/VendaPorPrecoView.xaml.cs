/*
 * Code-behind that gives the sales-by-price view a new VendaPorPrecoViewModel as its DataContext
 * before InitializeComponent loads the XAML.
 */
using Cyriren.Application.Relatorio.VendaPorPreco.ViewModel;

namespace Cyriren.Application.Relatorio.VendaPorPreco.View
{
    /// <summary>
    /// Interaction logic for VendaPorPrecoView.xaml
    /// </summary>
    public partial class VendaPorPrecoView
    {
        public VendaPorPrecoView()
        {
            DataContext = new VendaPorPrecoViewModel();
            InitializeComponent();
        }
    }
}
