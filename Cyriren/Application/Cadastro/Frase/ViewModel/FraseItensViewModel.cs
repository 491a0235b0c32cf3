/*
 * Drives the phrase list screen: it loads the phrases that match a filter and offers new, edit,
 * delete, spreadsheet export and spreadsheet import. Loading and deleting run on worker threads,
 * each opens its own disposable container, and their failures are shown. Busy stays raised while
 * they run and disables edit and delete. New and edit do no work here; they raise OnNovo and
 * OnEditar so the owning screen can open the form. Import checks every row first and asks before
 * it replaces all stored phrases. It then deletes, saves and commits through one container and
 * reloads the list.
 */
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Frase.Excel;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Frase.Servicos;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Log;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Frase.ViewModel
{
    public class FraseItensViewModel : BaseViewModel
    {
        private string _filtro;
        private FraseEntity _itemAtual;
        private List<FraseEntity> _itens;
        private int _pesquisa;

        public FraseItensViewModel()
        {
            NovoCommand = new RelayCommand(Novo);
            EditarCommand = new RelayCommand<FraseEntity>(Editar, PodeEditar);
            ExportarCommand = new RelayCommand(Exportar);
            ImportarCommand = new RelayCommand(Importar);
            ExcluirCommand = new RelayCommand<FraseEntity>(ConfirmarExclusao, PodeExcluir);

            // The list loads as soon as the view model is built, with the filter still null.
            PesquisarItensAsync();
        }

        public RelayCommand NovoCommand { get; }
        public RelayCommand<FraseEntity> EditarCommand { get; }
        public RelayCommand ExportarCommand { get; set; }
        public RelayCommand ImportarCommand { get; set; }
        public RelayCommand<FraseEntity> ExcluirCommand { get; }

        public FraseEntity ItemAtual
        {
            get => _itemAtual;
            set
            {
                _itemAtual = value;
                OnPropertyChanged(nameof(ItemAtual));
            }
        }

        public List<FraseEntity> Itens
        {
            get => _itens;
            private set
            {
                _itens = value;
                // Replacing the list clears the selection, because the old selected entity is not
                // in the new list.
                ItemAtual = null;
                OnPropertyChanged(nameof(Itens));
            }
        }

        public string Filtro
        {
            get => _filtro;
            set
            {
                _filtro = value;
                // Every change to the filter starts its own search at once; only the latest search
                // assigns Itens when it finishes.
                PesquisarItensAsync();
                OnPropertyChanged(nameof(Filtro));
            }
        }

        public event EventHandler OnNovo;
        public event EventHandler<FraseEntity> OnEditar;

        public void PesquisarItensAsync()
        {
            Busy = true;
            // A search overtaken by a newer one is dropped; the latest clears Busy once it ends and
            // shows its list or its failure.
            var pesquisa = ++_pesquisa;
            Task.Factory.StartNew(PesquisarItens)
                .ContinueWith(completedTask =>
                {
                    if (pesquisa != _pesquisa) return;
                    Busy = false;
                    if (completedTask.Exception == null)
                        Itens = completedTask.Result;
                    else
                        Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private List<FraseEntity> PesquisarItens()
        {
            using var container = AppContainerFactory.New();
            var repositorioFrase = container.Resolve<IRepositorioFrase>();
            return repositorioFrase.ObterLista(Filtro, false);
        }

        private void Novo()
        {
            OnNovo?.Invoke(this, null);
        }

        private void Editar(FraseEntity entity)
        {
            OnEditar?.Invoke(this, entity);
        }

        private void Exportar()
        {
            var saveFileDialog = new SaveFileDialog
            {
                FileName = "frases.xlsx",
                Filter = "Excel Files|*.xlsx",
            };

            // Closing or cancelling the dialog gives null, which GetValueOrDefault turns into
            // false.
            if (!saveFileDialog.ShowDialog().GetValueOrDefault()) return;

            // Exports the list as currently loaded, so the file holds only the phrases that match
            // the current filter.
            var fileBytes = FraseExcel.ToExcel(Itens);
            File.WriteAllBytes(saveFileDialog.FileName, fileBytes);
            // Opens the written file in whatever program the system has associated with .xlsx.
            Process.Start(saveFileDialog.FileName);
        }

        private void Importar()
        {
            var openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Excel Files|*.xlsx",
            };

            if (!openFileDialog.ShowDialog().GetValueOrDefault()) return;

            Importar(openFileDialog.FileName);
        }

        private void Importar(string path)
        {
            try
            {
                var frases = FraseExcel.FromFile(path);

                // ValidarFrases shows its own message before it returns false, so nothing more is
                // shown here.
                if (!ValidarFrases(frases)) return;

                // The replacement goes ahead only on an explicit Yes. Any other answer leaves the
                // stored phrases untouched.
                if (Dialog.Question(
                                    "Todas as frases atuais serão apagadas e substituídas pelas contidas no arquivo enviado, " +
                                    "deseja continuar?", "Atenção!") !=
                    MessageBoxResult.Yes)
                    return;

                // The delete-all and the save run through one container and are followed by a
                // single Commit.
                using (var container = AppContainerFactory.New())
                {
                    var servicoFrase = container.Resolve<IServicoFrase>();
                    servicoFrase.ExcluirTudo();
                    servicoFrase.Salvar(frases);
                    container.Resolve<Legacy.UnitOfWork.IUnitOfWork>().Commit();
                }

                PesquisarItensAsync();

                Dialog.Success("Importação realizada com sucesso!", "Sucesso!");
            }
            catch (Exception e)
            {
                // Any exception, from reading the file through the commit, is logged and shown,
                // and the list is not reloaded.
                LogService.Error(e);
                Dialog.Exception(e);
            }
        }

        private static bool ValidarFrases(IReadOnlyList<FraseEntity> frases)
        {
            // A null or empty result counts as an empty file and stops the import.
            if (frases == null || frases.Count == 0)
            {
                Dialog.Info("Nenhum registro localizado", "Arquivo vazio");
                return false;
            }

            using var container = AppContainerFactory.New();
            // Here the validator is resolved from the container, while the edit form builds its
            // own instance.
            var validator = container.Resolve<FluentValidation.IValidator<FraseEntity>>();
            for (var i = 0; i < frases.Count; i++)
            {
                var frase = frases[i];
                var result = validator.Validate(frase);
                if (result.IsValid) continue;

                var linha = i + 2;
                // Only the first invalid row is reported, with its first error message, and
                // checking stops there.
                Dialog.Info(result.Errors.Count == 0
                                ? $"Erro com o registro da linha nº {linha}"
                                : $"Linha nº {linha} - {result.Errors[0].ErrorMessage}", "Erro ao importar");
                return false;
            }

            return true;
        }

        private void ConfirmarExclusao(FraseEntity entity)
        {
            if (Dialog.Question("Deseja realmente excluir?", "Excluir") != MessageBoxResult.Yes) return;

            // Deletion starts only after a Yes answer.
            ExcluirAsync(entity.Id);
        }

        private void ExcluirAsync(Guid fraseId)
        {
            Busy = true;
            // The continuation shows a failed delete, then starts a new search instead of clearing
            // Busy. That search sets Busy again and clears it when it finishes.
            Task.Factory.StartNew(() => { Excluir(fraseId); })
                .ContinueWith(e =>
                {
                    if (e.Exception != null) Dialog.Exception(e.Exception);
                    PesquisarItensAsync();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static void Excluir(Guid fraseId)
        {
            using var container = AppContainerFactory.New();

            var repositorioFrase = container.Resolve<IRepositorioFrase>();
            repositorioFrase.Excluir(fraseId);

            var unitOfWorkPdv = container.Resolve<Legacy.UnitOfWork.IUnitOfWork>();
            unitOfWorkPdv.Commit();
        }

        private bool PodeEditar(FraseEntity entity)
        {
            // Edit and delete need a selected row and no work in progress.
            return !Busy && entity != null;
        }

        private bool PodeExcluir(FraseEntity entity)
        {
            return !Busy && entity != null;
        }
    }
}
