/*
 * Coordinates the template list with a single editor panel. The list view model is created once,
 * and an editor view model exists only while a template is being created or edited. The list's
 * OnNovo opens an editor for a new template, and OnEditar opens one for the chosen template's Id.
 * Saving closes the editor and reloads the list; cancelling only closes it.
 */
using System;
using System.ComponentModel;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Modelo.ViewModel
{
    public class ModeloComandaViewModel : BaseViewModel
    {
        private ModeloComandaEditarViewModel _editarViewModel;
        private ModeloComandaItensViewModel _itensViewModel;

        public ModeloComandaViewModel()
        {
            ItensViewModel = new ModeloComandaItensViewModel();
            ItensViewModel.PropertyChanged += ItensViewModelPropertyChanged;
            ItensViewModel.OnNovo += ItensViewModelOnNovo;
            ItensViewModel.OnEditar += ItensViewModelOnEditar;
        }

        public ModeloComandaItensViewModel ItensViewModel
        {
            get { return _itensViewModel; }
            set
            {
                _itensViewModel = value;
                OnPropertyChanged(nameof(ItensViewModel));
            }
        }

        public ModeloComandaEditarViewModel EditarViewModel
        {
            get { return _editarViewModel; }
            set
            {
                _editarViewModel = value;
                OnPropertyChanged(nameof(EditarViewModel));
            }
        }

        private void ItensViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change of selection drops the open editor, including the reset done when Itens
            // is replaced, so unsaved edits are discarded when another row is picked.
            if (e.PropertyName == nameof(ItensViewModel.ItemAtual)) EditarViewModel = null;
        }

        private void ItensViewModelOnNovo(object sender, EventArgs e)
        {
            EditarViewModel = new ModeloComandaEditarViewModel();
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void ItensViewModelOnEditar(object sender, ModeloComandaEntity e)
        {
            // The editor receives only the Id, not the entity from the list.
            EditarViewModel = new ModeloComandaEditarViewModel(e.Id);
            EditarViewModel.OnSalvoComSucesso += EditarViewModelOnSalvoComSucesso;
            EditarViewModel.OnCancelar += EditarViewModelOnCancelar;
        }

        private void EditarViewModelOnSalvoComSucesso(object sender, ModeloComandaEntity e)
        {
            EditarViewModel = null;
            // The reload also clears ItemAtual, which runs ItensViewModelPropertyChanged again
            // while EditarViewModel is already null.
            ItensViewModel.PesquisarItensAsync();
        }

        private void EditarViewModelOnCancelar(object sender, ModeloComandaEntity e)
        {
            EditarViewModel = null;
        }
    }
}
