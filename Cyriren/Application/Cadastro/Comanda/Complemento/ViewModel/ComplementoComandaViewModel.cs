/*
 * Hosts the item list and, when needed, one edit panel, and moves the user between them. The list
 * view model is created in the constructor and its events are handled here. OnNovo and OnEditar
 * each create a fresh ComplementoComandaEditarViewModel and subscribe to its save and cancel
 * events. Saving or cancelling clears EditarViewModel, so the edit panel closes. A successful save
 * also reloads the list.
 */
using System;
using System.ComponentModel;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Complemento.ViewModel
{
    public class ComplementoComandaViewModel : BaseViewModel
    {
        public ComplementoComandaItensViewModel ItensViewModel
        {
            get { return _itensViewModel; }
            set
            {
                _itensViewModel = value;
                OnPropertyChanged(nameof(ItensViewModel));
            }
        }

        public ComplementoComandaEditarViewModel EditarViewModel
        {
            get { return _editarViewModel; }
            set
            {
                _editarViewModel = value;
                OnPropertyChanged(nameof(EditarViewModel));
            }
        }

        private ComplementoComandaEditarViewModel _editarViewModel;

        private ComplementoComandaItensViewModel _itensViewModel;

        public ComplementoComandaViewModel()
        {
            ItensViewModel = new ComplementoComandaItensViewModel();
            ItensViewModel.PropertyChanged += ItensViewModelPropertyChanged;
            ItensViewModel.OnNovo += ItensViewModelOnNovo;
            ItensViewModel.OnEditar += ItensViewModelOnEditar;
        }

        private void ItensViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to ItemAtual matter here; every other property change from the list is
            // ignored.
            if (e.PropertyName != "ItemAtual")
            {
                return;
            }

            // Picking another row closes any open editor, so the form never shows an item that
            // differs from the selection.
            EditarViewModel = null;
        }

        private void ItensViewModelOnNovo(object sender, EventArgs e)
        {
            // A null id tells the editor to start a new record; ItensViewModelOnEditar passes an
            // existing Id instead.
            EditarViewModel = new ComplementoComandaEditarViewModel(null);
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void ItensViewModelOnEditar(object sender, ComplementoComandaEntity e)
        {
            EditarViewModel = new ComplementoComandaEditarViewModel(e.Id);
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void EditarViewModelOnSalvoComSucesso(object sender, ComplementoComandaEntity e)
        {
            EditarViewModel = null;
            // The reload brings the list up to date with what was just saved, and it also clears
            // the list's selection.
            ItensViewModel.PesquisarItensAsync();
        }

        private void EditarViewModelOnCancelar(object sender, ComplementoComandaEntity e)
        {
            EditarViewModel = null;
        }
    }
}
