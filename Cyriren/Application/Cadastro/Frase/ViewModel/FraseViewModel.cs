/*
 * Hosts the phrase screen by pairing the list view model with an optional edit form.
 * EditarViewModel is null while no form is open. The list's OnNovo and OnEditar events create a
 * new form, and the form's save or cancel events set it back to null. A successful save also
 * reruns the list search so the change appears. Any change of the selected row closes an open form
 * without saving.
 */
using Dominio.Cadastro.Frase.Entidades;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Frase.ViewModel
{
    public class FraseViewModel : BaseViewModel
    {
        private FraseEditarViewModel _editarViewModel;
        private FraseItensViewModel _itensViewModel;

        public FraseViewModel()
        {
            ItensViewModel = new FraseItensViewModel();
            ItensViewModel.PropertyChanged += ItensViewModelPropertyChanged;
            ItensViewModel.OnNovo += ItensViewModelOnNovo;
            ItensViewModel.OnEditar += ItensViewModelOnEditar;
        }

        public FraseItensViewModel ItensViewModel
        {
            get => _itensViewModel;
            set
            {
                _itensViewModel = value;
                OnPropertyChanged(nameof(ItensViewModel));
            }
        }

        public FraseEditarViewModel EditarViewModel
        {
            get => _editarViewModel;
            set
            {
                _editarViewModel = value;
                OnPropertyChanged(nameof(EditarViewModel));
            }
        }

        private void ItensViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(FraseItensViewModel.ItemAtual)) return;
            // Replacing the list also sets ItemAtual to null, so every list reload closes the form
            // too.
            EditarViewModel = null;
        }

        private void ItensViewModelOnNovo(object sender, System.EventArgs e)
        {
            // Each open builds a new form and subscribes to it. The previous form is only dropped,
            // not unsubscribed.
            EditarViewModel = new FraseEditarViewModel();
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void ItensViewModelOnEditar(object sender, FraseEntity e)
        {
            // Only the id is passed, so the form reloads the phrase from the repository instead of
            // editing the list's instance.
            EditarViewModel = new FraseEditarViewModel(e.Id);
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void EditarViewModelOnSalvoComSucesso(object sender, FraseEntity e)
        {
            EditarViewModel = null;
            // Reloads with the current filter so the saved phrase appears in the list.
            ItensViewModel.PesquisarItensAsync();
        }

        private void EditarViewModelOnCancelar(object sender, FraseEntity e)
        {
            EditarViewModel = null;
        }
    }
}
