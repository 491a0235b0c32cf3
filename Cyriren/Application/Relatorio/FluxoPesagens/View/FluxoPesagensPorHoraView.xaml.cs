/*
 * Code-behind for the hourly weighing-flow view, creating a FluxoPesagensPorHoraViewModel as
 * DataContext before InitializeComponent builds the XAML.
 */
using Cyriren.Application.Relatorio.FluxoPesagens.ViewModel;

namespace Cyriren.Application.Relatorio.FluxoPesagens.View
{
    /// <summary>
    /// Interaction logic for FluxoPesagensPorHoraView.xaml
    /// </summary>
    public partial class FluxoPesagensPorHoraView
    {
        public FluxoPesagensPorHoraView()
        {
            DataContext = new FluxoPesagensPorHoraViewModel();
            InitializeComponent();
        }
    }
}
