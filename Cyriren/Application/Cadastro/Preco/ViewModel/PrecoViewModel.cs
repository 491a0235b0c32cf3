/*
 * Coordinates the price-table screen: it owns the list view model and, at most one at a time, an
 * edit view model. New and edit events from the list each create a fresh edit form and subscribe
 * to its save and cancel events. Any change of the list's selection closes the open form. Closing
 * after a save also reloads the list.
 */
#region

using System;
using System.ComponentModel;
using Cyriren.Wpf.ViewModel;
using Dominio.Cadastro.Preco.Entidades;
using Cyriren.Application.Cadastro.Preco.Models;

#endregion

namespace Cyriren.Application.Cadastro.Preco.ViewModel
{
    public class PrecoViewModel : BaseViewModel
    {
        private PrecoEditarViewModel _editarViewModel;
        private PrecoItensViewModel _itensViewModel;

        public PrecoViewModel()
        {
            ItensViewModel = new PrecoItensViewModel();
            ItensViewModel.PropertyChanged += ItensViewModelPropertyChanged;
            ItensViewModel.OnNovo += ItensViewModelOnNovo;
            ItensViewModel.OnEditar += ItensViewModelOnEditar;
        }

        public PrecoItensViewModel ItensViewModel
        {
            get { return _itensViewModel; }
            set
            {
                _itensViewModel = value;
                OnPropertyChanged("ItensViewModel");
            }
        }

        public PrecoEditarViewModel EditarViewModel
        {
            get { return _editarViewModel; }
            set
            {
                _editarViewModel = value;
                OnPropertyChanged("EditarViewModel");
            }
        }

        private void ItensViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change of ItemAtual drops the open form and its unsaved edits. This includes the
            // reset done whenever Itens is reloaded.
            if (e.PropertyName == "ItemAtual")
            {
                EditarViewModel = null;
            }
        }

        private void ItensViewModelOnNovo(object sender, EventArgs e)
        {
            EditarViewModel = new PrecoEditarViewModel();
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void ItensViewModelOnEditar(object sender, PrecoEntity e)
        {
            // Only the id is passed, so the form loads the table again from the repository instead
            // of using the listed instance.
            EditarViewModel = new PrecoEditarViewModel(e.Id);
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void EditarViewModelOnSalvoComSucesso(object sender, PrecoEntity e)
        {
            // The reload later assigns Itens, which resets ItemAtual and sets EditarViewModel to
            // null again.
            EditarViewModel = null;
            ItensViewModel.PesquisarItensAsync();
        }

        private void EditarViewModelOnCancelar(object sender, PrecoEntity e)
        {
            EditarViewModel = null;
        }
    }
}
