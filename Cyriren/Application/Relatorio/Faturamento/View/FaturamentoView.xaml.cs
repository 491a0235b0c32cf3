/*
 * Code-behind that gives FaturamentoView its own new FaturamentoViewModel.
 */
using System.Windows.Controls;
using Cyriren.Application.Relatorio.Faturamento.ViewModel;

namespace Cyriren.Application.Relatorio.Faturamento.View
{
    /// <summary>
    /// Interaction logic for FaturamentoView.xaml
    /// </summary>
    public partial class FaturamentoView : UserControl
    {
        public FaturamentoView()
        {
            // Set before InitializeComponent so bindings resolve at once; the view model
            // constructor already runs the first query.
            DataContext = new FaturamentoViewModel();
            InitializeComponent();
        }
    }
}
