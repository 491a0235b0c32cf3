/*
 * Code-behind that gives the weighing-list view a new ListagemPesagensViewModel as its DataContext
 * before InitializeComponent loads the XAML.
 */
using Cyriren.Application.Relatorio.ListagemPesagens.ViewModel;

namespace Cyriren.Application.Relatorio.ListagemPesagens.View
{
    /// <summary>
    /// Interaction logic for ListagemPesagensView.xaml
    /// </summary>
    public partial class ListagemPesagensView
    {
        public ListagemPesagensView()
        {
            DataContext = new ListagemPesagensViewModel();
            InitializeComponent();
        }
    }
}
