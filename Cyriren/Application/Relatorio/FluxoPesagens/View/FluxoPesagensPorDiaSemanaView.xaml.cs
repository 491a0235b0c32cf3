/*
 * Code-behind for the weekday weighing-flow view. It sets a new FluxoPesagensPorDiaSemanaViewModel
 * as DataContext before InitializeComponent, so XAML bindings find it while loading.
 */
using Cyriren.Application.Relatorio.FluxoPesagens.ViewModel;

namespace Cyriren.Application.Relatorio.FluxoPesagens.View
{
    /// <summary>
    /// Interaction logic for FluxoPesagensPorDiaSemanaView.xaml
    /// </summary>
    public partial class FluxoPesagensPorDiaSemanaView
    {
        public FluxoPesagensPorDiaSemanaView()
        {
            DataContext = new FluxoPesagensPorDiaSemanaViewModel();
            InitializeComponent();
        }
    }
}
