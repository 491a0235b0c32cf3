/*
 * Backs the form that creates or edits one stock phrase. The constructor builds the save and
 * cancel commands, then starts either from a blank entity or from the stored phrase, which is
 * loaded by id on a worker thread. Saving runs on a worker thread: it goes through the phrase
 * service and commits the unit of work taken from the same short-lived container, then raises
 * OnSalvoComSucesso, or shows the error when the save failed. Cancel only raises OnCancelar. The
 * owning phrase screen listens to both events and closes the form.
 */
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Frase.Servicos;
using Dominio.Cadastro.Frase.Validators;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Threading.Tasks;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Frase.ViewModel
{
    public class FraseEditarViewModel : BaseViewModel
    {
        private FraseEntity _item;
        /// <summary>
        /// One validator instance is attached to every entity assigned to Item, so the form always
        /// checks the same rules.
        /// </summary>
        private readonly FraseEntityValidator _validator = new FraseEntityValidator();

        /// <summary>
        /// A null id opens an empty form for a new phrase, and a value loads that phrase for
        /// editing.
        /// </summary>
        public FraseEditarViewModel(Guid? id = null)
        {
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(Cancelar, PodeCancelar);
            Iniciar(id);
        }

        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }

        public FraseEntity Item
        {
            get => _item;
            set
            {
                _item = value;
                // Attaching the validator gives HasErrors a value, which PodeSalvar reads. A null
                // value is accepted and only empties the form.
                value?.SetValidator(_validator);

                OnPropertyChanged(nameof(Item));
            }
        }

        private void Iniciar(Guid? id)
        {
            if (!id.HasValue)
            {
                Novo();
                return;
            }

            Editar(id.Value);
        }

        private void Novo()
        {
            Item = new FraseEntity();
        }

        private void Editar(Guid id)
        {
            // Returns before the load finishes, so Item stays null until the worker thread assigns
            // it.
            ObterPorIdAsync(id);
        }

        public event EventHandler<FraseEntity> OnCancelar;

        public event EventHandler<FraseEntity> OnSalvoComSucesso;

        private void ObterPorIdAsync(Guid id)
        {
            Busy = true;
            // ContinueWith runs however the task ends, so Busy is cleared even when the lookup
            // fails, and the failure is shown on the UI thread.
            Task.Factory.StartNew(() => { ObterPorId(id); })
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterPorId(Guid id)
        {
            // Each call builds and disposes its own container, so the repository lives only for
            // this lookup.
            using var container = AppContainerFactory.New();
            var repositorioFrase = container.Resolve<IRepositorioFrase>();
            Item = repositorioFrase.ObterPorId(id);
        }

        private void SalvarAsync()
        {
            Busy = true;
            // Item is read when the task starts. The continuation runs on the UI thread, clears Busy
            // and hands the same entity to the success handlers, or shows why the save failed.
            Task.Factory.StartNew(() => { Salvar(Item); })
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception == null)
                        OnSalvoComSucesso?.Invoke(this, Item);
                    else
                        Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The service and the unit of work come from one container, so the Commit covers what
        /// Salvar did.
        /// </summary>
        private static void Salvar(FraseEntity item)
        {
            using var container = AppContainerFactory.New();
            var servicoFrase = container.Resolve<IServicoFrase>();
            servicoFrase.Salvar(item);

            var unitOfWorkCyriren = container.Resolve<IUnitOfWork>();
            unitOfWorkCyriren.Commit();
        }

        private void Cancelar()
        {
            OnCancelar?.Invoke(this, Item);
        }

        private bool PodeSalvar()
        {
            // Saving is allowed when nothing is running and a loaded Item has no errors.
            return !Busy && Item?.HasErrors == false;
        }

        private bool PodeCancelar()
        {
            return !Busy;
        }
    }
}
