/*
 * Edits one ticket add-on, either a new blank one or one loaded by Id on a background task. It
 * saves through the add-on service followed by a unit-of-work commit. The owner learns the outcome
 * through OnSalvoComSucesso and OnCancelar. Every entity assigned to Item gets the validator
 * attached, and its HasErrors state gates the save command. Printing builds a sample ticket from
 * the configured ticket template and this add-on alone.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.Cadastro.Comanda.Complemento.Servicos;
using Dominio.Cadastro.Comanda.Complemento.Validators;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Complemento.ViewModel
{
    public class ComplementoComandaEditarViewModel : BaseViewModel
    {
        private ComplementoComandaEntity _item;
        /// <summary>
        /// One validator instance is shared by every entity assigned to Item during this view
        /// model's life.
        /// </summary>
        private readonly ComplementoComandaEntityValidator _validator = new ComplementoComandaEntityValidator();

        public ComplementoComandaEditarViewModel(Guid? id = null)
        {
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(Cancelar, PodeCancelar);
            ImprimirCommand = new RelayCommand(Imprimir);
            // A null id means a new add-on; any value loads the existing record.
            Iniciar(id);
        }

        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }
        public RelayCommand ImprimirCommand { get; }

        public ComplementoComandaEntity Item
        {
            get { return _item; }
            set
            {
                _item = value;
                // The null-conditional skips attaching when Item is cleared or the lookup returned
                // null, so PodeSalvar must also tolerate a null Item.
                _item?.SetValidator(_validator);
                OnPropertyChanged(nameof(Item));
            }
        }

        public event EventHandler<ComplementoComandaEntity> OnCancelar;
        public event EventHandler<ComplementoComandaEntity> OnSalvoComSucesso;

        private void Iniciar(Guid? id)
        {
            if (id == null)
            {
                Novo();
                return;
            }

            Editar(id.Value);
        }

        private void Novo()
        {
            Item = new ComplementoComandaEntity();
        }

        private void Editar(Guid id)
        {
            ObterPorIdAsync(id);
        }

        private void ObterPorIdAsync(Guid id)
        {
            Busy = true;
            // Until the load completes, Item is null and Busy is true, so Salvar and Cancelar stay
            // disabled.
            Task.Factory.StartNew(() => { ObterPorId(id); })
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterPorId(Guid id)
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioComplementoComanda>();
                Item = repositorio.ObterPorId(id);
            }
        }

        private void SalvarAsync()
        {
            Busy = true;
            // Item is read when the task starts, so the entity bound at that moment is the one
            // saved. The owner is notified on the UI thread only after Busy is lowered, and only
            // when the save succeeded; a failure is shown instead.
            Task.Factory.StartNew(() => { Salvar(Item); }).ContinueWith(completedTask =>
            {
                Busy = false;
                if (completedTask.Exception == null)
                    OnSalvoComSucesso?.Invoke(this, Item);
                else
                    Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Takes the entity as an argument and reads no view-model state. It runs Salvar and then
        /// Commit on services resolved from one container, which is disposed afterwards.
        /// </summary>
        private static void Salvar(ComplementoComandaEntity item)
        {
            using (var container = AppContainerFactory.New())
            {
                var servico = container.Resolve<IServicoComplementoComanda>();
                var unitOfWork = container.Resolve<IUnitOfWork>();
                servico.Salvar(item);
                unitOfWork.Commit();
            }
        }

        private void Cancelar()
        {
            OnCancelar?.Invoke(this, Item);
        }

        private void Imprimir()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioEmpresa = container.Resolve<IRepositorioEmpresa>();
                var repositorioFrase = container.Resolve<IRepositorioFrase>();
                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var repositorioPreco = container.Resolve<IRepositorioPreco>();

                var empresa = repositorioEmpresa.ObterEmpresa();
                var fraseEntity = repositorioFrase.ObterFraseAleatoria();
                var configuracao = repositorioConfiguracaoComanda.ObterConfiguracaoComanda();
                var preco = repositorioPreco.ObterPrecoPadrao();
                // A fixed sample weighing from the default price. Quantidade and PesoAferido share
                // one constant, which differs from the one used on the template screen.
                var pesagem = new PesagemEntity
                {
                    Codigo = preco.Codigo(false),
                    Numero = 1,
                    Descricao = preco.Titulo,
                    ValorUnitario = preco.PrecoComum,
                    Quantidade = 0.2m,
                    PesoAferido = 0.2m
                };
                // Only the add-on being edited is printed, as it stands in memory, including
                // unsaved changes.
                var complementos = new List<ComplementoComandaEntity> {Item};
                // The template comes from the configuration rather than a selection, so the sample
                // shows the add-on inside the ticket layout currently configured.
                var comandaModel = new ComandaModel(empresa, fraseEntity, configuracao.ModeloComanda, configuracao,
                    pesagem, preco, complementos);

                var servicoComanda = container.Resolve<IServicoComanda>();
                servicoComanda.Imprimir(comandaModel);
            }
        }

        private bool PodeSalvar()
        {
            // Example: Busy false with Item null gives true, Busy false with HasErrors true gives
            // false, and Busy true always gives false.
            return !Busy && !(Item?.HasErrors ?? false);
        }

        private bool PodeCancelar()
        {
            return !Busy;
        }
    }
}
