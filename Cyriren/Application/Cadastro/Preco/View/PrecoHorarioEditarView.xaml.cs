/*
 * Uses the view model passed in by the caller and sets it as DataContext before
 * InitializeComponent builds the bindings.
 */
using Cyriren.Application.Cadastro.Preco.ViewModel;

namespace Cyriren.Application.Cadastro.Preco.View
{
    /// <summary>
    /// Interação lógica para PrecoHorarioEditarView.xaml
    /// </summary>
    public partial class PrecoHorarioEditarView
    {
        public PrecoHorarioEditarView(PrecoHorarioEditarViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
