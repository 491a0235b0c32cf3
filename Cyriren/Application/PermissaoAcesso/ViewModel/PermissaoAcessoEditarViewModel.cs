/*
 * Loads the single access-permission record into an editable model, lets a manager change the two
 * passwords, their confirmations and the access-control switch, and saves them. Loading and saving
 * each run on a background task inside a fresh container scope, with Busy raised around the work.
 * Saving goes through the service and the unit of work, then rebuilds the main window menu. Cancel
 * reloads the stored record, which discards unsaved edits.
 */
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Models;
using Dominio.PermissaoAcesso.Repositorios;
using Dominio.PermissaoAcesso.Servicos;
using FluentValidation;
using GalaSoft.MvvmLight.CommandWpf;
using System.Threading.Tasks;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.PermissaoAcesso.ViewModel
{
    public class PermissaoAcessoEditarViewModel : BaseViewModel
    {
        public PermissaoAcessoEditarViewModel()
        {
            // Save is enabled only while not busy and while the validator attached to Item reports
            // no errors.
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(ObterPermissaoAcessoAsync);
            ObterPermissaoAcessoAsync();
        }


        #region constructos
        private readonly IValidator<PermissaoAcessoModel> _validator = AppContainerFactory.Resolve<IValidator<PermissaoAcessoModel>>();
        #endregion

        #region commands
        public RelayCommand SalvarCommand { get; }     
        public RelayCommand CancelarCommand { get; set; }
        #endregion

        #region propriedades;
        private PermissaoAcessoModel _item;
        public PermissaoAcessoModel Item
        {
            get => _item;
            set
            {
                _item = value;
                // The validator is attached on every assignment, so HasErrors, and with it
                // PodeSalvar, also applies to models that replace Item on a reload.
                _item?.SetValidator(_validator);
                OnPropertyChanged();
            }
        }
        #endregion

        #region metodos privados
        private void ObterPermissaoAcessoAsync()
        {
            Busy = true;
            Task.Factory
                .StartNew(ObterPermissaoAcesso)
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void ObterPermissaoAcesso()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioPermissaoAcesso>();
                // With no stored record, an empty model with a default Id is shown for editing.
                Item = repositorio.ObterPermissaoAcesso() ?? new PermissaoAcessoModel();
            }
        }
        private void SalvarAsync()
        {
            Busy = true;

            // The values are copied here, on the calling thread, so the background save works from
            // this snapshot even if Item is replaced while it runs.
            var entity = new PermissaoAcessoEntity
            {
                Id = Item.Id,
                SenhaAdmin = Item.SenhaAdmin,
                SenhaGerente = Item.SenhaGerente,
                UsarControleAcesso = Item.UsarControleAcesso,
                ConfirmacaoSenhaAdmin = Item.ConfirmacaoSenhaAdmin,
                ConfirmacaoSenhaGerente = Item.ConfirmacaoSenhaGerente
            };

            Task.Factory
                .StartNew(() => Salvar(entity))
                .ContinueWith(completedTask =>
                {
                    // The continuation is scheduled on the synchronization context captured when
                    // SalvarAsync runs, so the dialog and the menu rebuild run on the UI thread. A
                    // failed save shows its error and rebuilds nothing.
                    Busy = false;
                    if (completedTask.Exception != null)
                    {
                        Dialog.Exception(completedTask.Exception);
                        return;
                    }
                    Dialog.Success("Os dados foram atualizados com sucesso!", "Sucesso!");
                    var window = (Windows.MainWindow)System.Windows.Application.Current.MainWindow;
                    window?.GerarMenu(Dominio.PermissaoAcesso.Enums.PerfilAcesso.Vendedor);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private static void Salvar(PermissaoAcessoEntity item)
        {
            using (var container = AppContainerFactory.New())
            {
                var servico = container.Resolve<IServicoPermissaoAcesso>();
                servico.Salvar(item);

                // Commit runs after the service's Salvar and comes from the same container scope.
                var unitOfWork = container.Resolve<IUnitOfWork>();
                unitOfWork.Commit();
            }
        }
        private bool PodeSalvar() => !Busy && Item?.HasErrors != true;
        #endregion

    }
}
