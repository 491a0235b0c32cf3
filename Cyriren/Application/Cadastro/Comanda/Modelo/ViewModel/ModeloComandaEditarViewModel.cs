/*
 * Backs the slip-template editor: with no id it starts a blank template, and with an id it loads
 * that template on a background task. Save runs the template service and commits a unit of work in
 * a throwaway container, then raises OnSalvoComSucesso on the UI thread, or shows why it failed.
 * Cancel raises OnCancelar, and both events pass Item so the hosting screen can react. Print
 * previews the template being edited, even if unsaved, using the stored slip configuration and
 * demo data.
 */
using System;
using System.Threading.Tasks;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Repositorios;
using Dominio.Cadastro.Comanda.Modelo.Servicos;
using Dominio.Cadastro.Comanda.Modelo.Validators;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using GalaSoft.MvvmLight.CommandWpf;
using SimpleInjector;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Modelo.ViewModel
{
    public class ModeloComandaEditarViewModel : BaseViewModel
    {
        public ModeloComandaEditarViewModel(Guid? id = null)
        {
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(Cancelar, PodeCancelar);
            // No CanExecute is given, so printing stays enabled even while Busy or when the
            // template has validation errors.
            ImprimirCommand = new RelayCommand(Imprimir);

            Iniciar(id);
        }

        #region Commands

        public RelayCommand SalvarCommand { get; }

        public RelayCommand CancelarCommand { get; }

        public RelayCommand ImprimirCommand { get; }

        #endregion

        #region Propriedades

        public ModeloComandaEntity Item
        {
            get => _item;
            set
            {
                _item = value;
                // Attached on every assignment, so HasErrors, which PodeSalvar reads, applies to
                // both new and loaded templates.
                _item?.SetValidator(_validator);
                OnPropertyChanged(nameof(Item));
            }
        }

        #endregion

        #region Backfields

        private ModeloComandaEntity _item;

        #endregion

        #region Eventos

        public event EventHandler<ModeloComandaEntity> OnCancelar;
        public event EventHandler<ModeloComandaEntity> OnSalvoComSucesso;

        #endregion

        #region Validator

        /// <summary>
        /// Created by a field initializer, so it exists before the constructor's Iniciar assigns
        /// Item through the setter.
        /// </summary>
        private readonly ModeloComandaEntityValidator _validator = new ModeloComandaEntityValidator();

        #endregion

        #region Metodos

        private void Iniciar(Guid? id)
        {
            if (id == null)
            {
                Novo();
            }
            else
            {
                Editar(id.Value);
            }
        }

        private void Novo()
        {
            Item = new ModeloComandaEntity();
        }

        private void Editar(Guid id)
        {
            ObterPorIdAsync(id);
        }

        private void ObterPorIdAsync(Guid id)
        {
            Busy = true;
            // Busy is cleared on the UI thread after the load has set Item, or the load's failure
            // is shown.
            Task.Factory.StartNew(() =>
            {
                ObterPorId(id);
            }).ContinueWith(completedTask =>
            {
                Busy = false;
                if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterPorId(Guid id)
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioModeloComanda = container.Resolve<IRepositorioModeloComanda>();
                // Assigned from the background thread through the setter, which attaches the
                // validator and raises PropertyChanged.
                Item = repositorioModeloComanda.ObterPorId(id);
            }
        }

        private void SalvarAsync()
        {
            Busy = true;
            Task.Factory.StartNew(() =>
            {

                Salvar(Item);
            }).ContinueWith(completedTask =>
            {
                // Runs after Salvar, so handlers receive Item as it stood when it was saved.
                Busy = false;

                if (completedTask.Exception == null)
                    OnSalvoComSucesso?.Invoke(this, Item);
                else
                    Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The service save and the commit share one container, and the commit comes second.
        /// </summary>
        private static void Salvar(ModeloComandaEntity item)
        {
            using (var container = AppContainerFactory.New())
            {
                var servicoModeloComanda = container.Resolve<IServicoModeloComanda>();
                servicoModeloComanda.Salvar(item);

                var uow = container.Resolve<IUnitOfWork>();
                uow.Commit();
            }
        }

        private void Cancelar()
        {
            OnCancelar?.Invoke(this, Item);
        }

        /// <summary>
        /// Previews whatever is in Item now, so unsaved template edits show up on the printed slip.
        /// </summary>
        private void Imprimir()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioEmpresa = container.Resolve<IRepositorioEmpresa>();
                var empresa = repositorioEmpresa.ObterEmpresa();

                var repositorioFrase = container.Resolve<IRepositorioFrase>();
                var frase = repositorioFrase.ObterFraseAleatoria();

                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var configuracaoComanda =  repositorioConfiguracaoComanda.ObterConfiguracaoComanda();

                var repositorioPreco = container.Resolve<IRepositorioPreco>();
                var preco = repositorioPreco.ObterPrecoPadrao();

                // Demo weighing: Numero 1, with quantity and measured weight both 0.2, described
                // and priced from the default price.
                var itemPesagem = new PesagemEntity()
                {
                    Codigo = preco.Codigo(false),
                    Numero = 1,
                    Descricao = preco.Titulo,
                    ValorUnitario = preco.PrecoComum,
                    Quantidade = 0.2M,
                    PesoAferido = 0.2M
                };

                var repositorioComplemento = container.Resolve<IRepositorioComplementoComanda>();
                var complementosComanda = repositorioComplemento.Ativos();

                // Item fills the template slot, and the configuration read from storage supplies
                // the slip settings.
                var comandaModel = new ComandaModel(empresa, frase, Item, configuracaoComanda, itemPesagem, preco, complementosComanda);

                var servicoComanda = container.Resolve<IServicoComanda>();
                servicoComanda.Imprimir(comandaModel);
            }
        }

        private bool PodeSalvar() => Busy == false && Item?.HasErrors == false;
        /// <summary>
        /// Cancel stays available even when there are validation errors, and it is blocked only
        /// while Busy.
        /// </summary>
        private bool PodeCancelar() => Busy == false;

        #endregion
    }
}
