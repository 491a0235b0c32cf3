/*
 * Loads, edits and saves the Menew integration settings, and lets staff try a login and open a
 * sample tab against the external service. Every operation builds its own container with
 * AppContainerFactory.New, resolves what it needs from it and disposes it at the end. Loading and
 * saving run on background tasks while Busy is true, and Busy feeds the can-execute checks of all
 * four commands. The loaded entity lives in Item, which carries the validator whose errors block
 * saving and testing. Both tests read their data straight from Item, so they use edits that have
 * not been saved.
 */
using System;
using System.Threading.Tasks;
using Dominio.Integracoes.Menew.Commands;
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Integracoes.Menew.Repositorios;
using Dominio.Integracoes.Menew.RPCs;
using Dominio.Integracoes.Menew.Servicos;
using Dominio.Integracoes.Menew.Validators;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Integracoes.Menew.ViewModel
{
    public class ConfiguracaoMenewEditarViewModel : BaseViewModel
    {
        #region Dependencias

        private ConfiguracaoMenewEntity _item;

        /// <summary>
        /// One validator instance is shared by every entity assigned to Item.
        /// </summary>
        private readonly ConfiguracaoMenewEntityValidator _validator =
            new ConfiguracaoMenewEntityValidator();

        #endregion

        #region Construtores

        public ConfiguracaoMenewEditarViewModel()
        {
            // Cancel reloads the stored settings into Item, which drops any edits that were not
            // saved.
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(ObterConfiguracaoMenewAsync);

            TestarAutenticacaoCommand = new RelayCommand(TestarAutenticacao, PodeTestarAutenticacao);
            TestarAbrirComandaCommand = new RelayCommand(TestarAbrirComanda, PodeTestarAbrirComanda);

            // Loading starts as soon as the view model is built, and Item stays null until the
            // background task sets it.
            ObterConfiguracaoMenewAsync();
        }

        #endregion

        #region Propriedades

        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }

        public RelayCommand TestarAutenticacaoCommand { get; }
        public RelayCommand TestarAbrirComandaCommand { get; }

        public ConfiguracaoMenewEntity Item
        {
            get { return _item; }
            set
            {
                _item = value;
                // Null is allowed, and the validator is attached only to a non-null entity, so
                // HasErrors follows the rules of ConfiguracaoMenewEntityValidator.
                value?.SetValidator(_validator);

                OnPropertyChanged("Item");
            }
        }

        #endregion

        #region Métodos Privados

        private void ObterConfiguracaoMenewAsync()
        {
            Busy = true;

            // The continuation clears Busy on the UI thread, however the load task ends, and
            // shows a failed load.
            Task.Factory
                .StartNew(ObterConfiguracaoMenew)
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterConfiguracaoMenew()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioConfiguracaoMenew>();

                Item = repositorio.ObterConfiguracaoMenew();
            }
        }

        private void SalvarAsync()
        {
            Busy = true;

            // The continuation is marshalled to the synchronization context captured here, so
            // SalvarAsync must be called from the UI thread for the dialog to appear there.
            Task.Factory
                .StartNew(() => { Salvar(Item); })
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception == null)
                        Dialog.Success("Os dados foram atualizados com sucesso!", "Sucesso!");
                    else
                        Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static void Salvar(ConfiguracaoMenewEntity item)
        {
            using (var container = AppContainerFactory.New())
            {
                var servico = container.Resolve<IServicoConfiguracaoMenew>();
                servico.Salvar(item);

                // Commit is resolved from the same container and runs after servico.Salvar, so the
                // item has passed through the service before anything is committed.
                container.Resolve<Legacy.UnitOfWork.IUnitOfWork>().Commit();
            }
        }

        private void TestarAutenticacao()
        {
            try
            {
                using (var container = AppContainerFactory.New())
                {
                    var rpc = container.Resolve<IRpcMenew>();

                    // The credentials come from the current Item, so values still being edited are
                    // the ones tested.
                    var loginCommand = new LoginCommand(Item);
                    var response = rpc.Autenticar(loginCommand);

                    Dialog.Info($"Token: {response.Token}", "Autenticado com sucesso!");
                }
            }
            catch (Exception e)
            {
                Dialog.Exception(e);
            }
        }

        private void TestarAbrirComanda()
        {
            try
            {
                using (var container = AppContainerFactory.New())
                {
                    var rpc = container.Resolve<IRpcMenew>();

                    var loginCommand = new LoginCommand(Item);
                    // Authentication comes first because its response is passed into
                    // AdicionarProdutoCommand.
                    var response = rpc.Autenticar(loginCommand);

                    var repositorioDePrecos = container.Resolve<Dominio.Cadastro.Preco.Repositorios.IRepositorioPreco>();

                    var precoPadrao = repositorioDePrecos.ObterPrecoPadrao();
                    // Without a code the test stops here, before anything is sent to the service.
                    if (!precoPadrao.UtilizarCodigo)
                    {
                        Dialog.Info(
                            $"O Preço '{precoPadrao.Titulo}' não possui código cadastrado. Por favor, acesse o cadastro de preços e habilite a opção 'Utilizar código'.",
                            "Teste não realizado!");

                        return;
                    }

                    // A fixed sample weighing for tab 15: 0.243 for both quantity and measured weight.
                    var pesagem =
                        new Dominio.Operacional.Pesagem.Entidades.PesagemEntity()
                        {
                            Codigo = precoPadrao.Codigo(false),
                            Numero = 15,
                            Descricao = precoPadrao.Titulo,
                            ValorUnitario = precoPadrao.PrecoComum,
                            Quantidade = 0.243m,
                            PesoAferido = 0.243m
                        };

                    var adicionarProdutoCommand =
                        new AdicionarProdutoCommand(response, Item, pesagem);
                    rpc.AdicionarProduto(adicionarProdutoCommand);

                    // Total is formatted as currency in the current culture.
                    Dialog.Info($"Comanda n.{pesagem.Numero} criada no valor de {pesagem.Total:C}",
                        "Adicionado com sucesso!");
                }
            }
            catch (Exception e)
            {
                Dialog.Exception(e);
            }
        }

        private bool PodeSalvar()
        {
            if (Busy) return false;
            // While Item is null, not loaded, saving stays disabled.
            return !(Item?.HasErrors ?? true);
        }

        private bool PodeTestarAutenticacao()
        {
            if (Busy) return false;
            // Testing also needs the integration to be enabled, and a null Item counts as enabled.
            return !(Item?.HasErrors ?? false) && (Item?.Habilitado ?? true);
        }

        private bool PodeTestarAbrirComanda()
        {
            if (Busy) return false;
            return !(Item?.HasErrors ?? false) && (Item?.Habilitado ?? true);
        }

        #endregion
    }
}
