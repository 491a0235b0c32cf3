/*
 * Backs the slip-settings screen: at construction it resolves the validator and loads the template
 * list, then loads the single stored configuration on a background task. All edits happen on Item.
 * The up, down and remove commands act on its extra-product list, and each entry's list position
 * becomes its Ordem before a save or a sample print. Save trims that list, then persists it
 * through a service and unit of work inside a short-lived container. Cancel simply reloads from the
 * repository, and Busy gates save and print while either background task runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Comanda.Configuracao.Servicos;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Repositorios;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using FluentValidation;
using GalaSoft.MvvmLight.CommandWpf;
using SimpleInjector;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Configuracao.ViewModel
{
    public class ConfiguracaoComandaEditarViewModel : BaseViewModel
    {
        public ConfiguracaoComandaEditarViewModel()
        {
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            // Cancel reuses the loader, so it replaces Item with a fresh copy from the repository
            // and any unsaved edits are dropped.
            CancelarCommand = new RelayCommand(ObterConfiguracaoComandaAsync);
            ImprimirCommand = new RelayCommand(Imprimir, PodeImprimir);

            MoverProdutoAdicionalParaCimaCommand = new RelayCommand<ProdutoAdicionalComandaEntity>
                (MoverProdutoAdicionalParaCima, PodeMoverProdutoAdicionalParaCima);
            MoverProdutoAdicionalParaBaixoCommand = new RelayCommand<ProdutoAdicionalComandaEntity>
                (MoverProdutoAdicionalParaBaixo, PodeMoverProdutoAdicionalParaBaixo);
            RemoverProdutoAdicionalCommand = new RelayCommand<ProdutoAdicionalComandaEntity>
                (RemoverProdutoAdicional, PodeRemoverProdutoAdicional);

            // Must run before the load below, because the Item setter attaches _validator and the
            // background load assigns Item.
            IniciarDependencias();

            // Returns at once, and Item stays null until the background task finishes, which the
            // commands' null checks tolerate.
            ObterConfiguracaoComandaAsync();
        }

        #region Commands

        public RelayCommand SalvarCommand { get; }

        public RelayCommand CancelarCommand { get; }

        public RelayCommand ImprimirCommand { get; }


        public RelayCommand<ProdutoAdicionalComandaEntity> MoverProdutoAdicionalParaCimaCommand { get; set; }
        public RelayCommand<ProdutoAdicionalComandaEntity> MoverProdutoAdicionalParaBaixoCommand { get; set; }
        public RelayCommand<ProdutoAdicionalComandaEntity> RemoverProdutoAdicionalCommand { get; set; }

        #endregion

        #region Propriedades

        public ConfiguracaoComandaEntity Item
        {
            get => _item;
            set
            {
                _item = value;
                // Attaching the validator on every assignment makes HasErrors, which gates save
                // and print, apply to each newly loaded or reloaded entity.
                _item?.SetValidator(_validator);
                // Sorts extras ascending by Ordem on every assignment, so Ordem values 2, 0, 5 are
                // listed as 0, 2, 5 and the screen shows the stored order.
                _item?.ProdutosAdicionaisComanda?.Sort((item1, item2) => item1.Ordem - item2.Ordem);
                OnPropertyChanged(nameof(Item));
            }
        }

        public ObservableCollection<ModeloComandaEntity> Modelos
        {
            get => _modelos;
            set
            {
                _modelos = value;
                OnPropertyChanged(nameof(Modelos));
            }
        }

        #endregion

        #region Backfields

        private ConfiguracaoComandaEntity _item;
        private ObservableCollection<ModeloComandaEntity> _modelos;
        private IValidator<ConfiguracaoComandaEntity> _validator;

        #endregion

        #region Metodos

        /// <summary>
        /// Uses its own container, disposed at the end, so only the validator and the template list
        /// outlive it; the templates are loaded once here and Cancel does not refresh them.
        /// </summary>
        private void IniciarDependencias()
        {
            using (var container = AppContainerFactory.New())
            {
                _validator = container.Resolve<IValidator<ConfiguracaoComandaEntity>>();

                var repositorioModeloComanda = container.Resolve<IRepositorioModeloComanda>();
                Modelos = new ObservableCollection<ModeloComandaEntity>(repositorioModeloComanda.ObterLista());

            }
        }

        private void ObterConfiguracaoComandaAsync()
        {
            Busy = true;
            // Busy is cleared on the UI thread once the load has assigned Item, or the load's
            // failure is shown.
            Task.Factory.StartNew(ObterConfiguracaoComanda).ContinueWith(completedTask =>
            {
                Busy = false;
                if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterConfiguracaoComanda()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                Item = repositorioConfiguracaoComanda.ObterConfiguracaoComanda();
            }
        }

        private void SalvarAsync()
        {
            Busy = true;

            // Runs on the calling thread before the background save, so the entity handed to
            // Salvar already lacks the entries dropped by RemoverProdutosAdicionaisSemDescricao,
            // and its extras are stored in the order shown on screen.
            Item.RemoverProdutosAdicionaisSemDescricao();
            AtualizarOrdenacaoProdutosAdicionais();


            Task.Factory.StartNew(() =>
            {
                Salvar(Item);
            }).ContinueWith(completedTask =>
            {
                // FromCurrentSynchronizationContext schedules this continuation on the UI thread,
                // so the Busy reset and the dialog happen there.
                Busy = false;

                if (completedTask.Exception == null)
                    Dialog.Success("Os dados foram atualizados com sucesso!", "Sucesso!");
                else
                    Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Prints a sample slip from the current, possibly unsaved Item, combined with company
        /// data, a random phrase, the default price, the active complements and a fixed demo
        /// weighing.
        /// </summary>
        private void Imprimir()
        {
            // Writes list positions into Ordem first, so the sample reflects any reordering done
            // on screen.
            AtualizarOrdenacaoProdutosAdicionais();

            using (var container = AppContainerFactory.New())
            {
                var repositorioEmpresa = container.Resolve<IRepositorioEmpresa>();
                var empresa = repositorioEmpresa.ObterEmpresa();

                var repositorioFrase = container.Resolve<IRepositorioFrase>();
                var frase = repositorioFrase.ObterFraseAleatoria();

                var repositorioPreco = container.Resolve<IRepositorioPreco>();
                var preco = repositorioPreco.ObterPrecoPadrao();

                // Fixed demo weighing: Numero 5, with quantity and measured weight both 0.243,
                // described and priced from the default price's code, title and common value.
                var itemPesagem = new PesagemEntity()
                {
                    Codigo = preco.Codigo(false),
                    Numero = 5,
                    Descricao = preco.Titulo,
                    ValorUnitario = preco.PrecoComum,
                    Quantidade = 0.243M,
                    PesoAferido = 0.243M
                };

                // First throws InvalidOperationException if no loaded template has Item's
                // ModeloComandaId.
                var modeloComanda = Modelos.First(f => f.Id == Item.ModeloComandaId);

                var repositorioComplemento = container.Resolve<IRepositorioComplementoComanda>();
                var complementosComanda = repositorioComplemento.Ativos();

                var comandaModel = new ComandaModel(empresa, frase, modeloComanda, Item, itemPesagem, preco, complementosComanda);

                var servicoComanda = container.Resolve<IServicoComanda>();
                servicoComanda.Imprimir(comandaModel);
            }


        }

        /// <summary>
        /// Renumbers from zero by position: after the third of three extras is moved to the top,
        /// their Ordem values become 0, 1, 2 in the new order.
        /// </summary>
        private void AtualizarOrdenacaoProdutosAdicionais()
        {
            if (Item.ProdutosAdicionaisComanda == null) return;
            for (var i = 0; i < Item.ProdutosAdicionaisComanda.Count; i++)
            {
                Item.ProdutosAdicionaisComanda[i].Ordem = i;
            }
        }

        /// <summary>
        /// Static and given the entity explicitly, so the background task works only on its
        /// argument; the unit of work comes from the same container as the service and is committed
        /// after the service call.
        /// </summary>
        private static void Salvar(ConfiguracaoComandaEntity item)
        {
            using (var container = AppContainerFactory.New())
            {
                var servicoConfiguracaoComanda = container.Resolve<IServicoConfiguracaoComanda>();
                servicoConfiguracaoComanda.Salvar(item);

                var uow = container.Resolve<IUnitOfWork>();
                uow.Commit();
            }
        }

        /// <summary>
        /// With Item null, Item?.HasErrors is null, so the commands stay disabled until a
        /// configuration is loaded.
        /// </summary>
        private bool PodeSalvar() => Busy == false && Item?.HasErrors == false;
        private bool PodeImprimir() => Busy == false && Item?.HasErrors == false;

        /// <summary>
        /// The matching Pode check keeps this off the first row, so the target is the previous
        /// position.
        /// </summary>
        private void MoverProdutoAdicionalParaCima(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            var indiceProdutoAdicional = Item.ProdutosAdicionaisComanda.IndexOf(produtoAdicional);
            Item.ProdutosAdicionaisComanda.Move(indiceProdutoAdicional, indiceProdutoAdicional - 1);
        }

        /// <summary>
        /// Disabled when nothing is loaded, when no row is given, or when the row is first, at
        /// index 0.
        /// </summary>
        private bool PodeMoverProdutoAdicionalParaCima(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            if (Item?.ProdutosAdicionaisComanda == null || produtoAdicional == null) return false;
            var indiceProdutoAdicional = Item.ProdutosAdicionaisComanda.IndexOf(produtoAdicional);
            return indiceProdutoAdicional != 0;
        }

        private void MoverProdutoAdicionalParaBaixo(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            var indiceProdutoAdicional = Item.ProdutosAdicionaisComanda.IndexOf(produtoAdicional);
            Item.ProdutosAdicionaisComanda.Move(indiceProdutoAdicional, indiceProdutoAdicional + 1);
        }

        /// <summary>
        /// Disabled on the last row: with three extras, index 2 equals Count - 1.
        /// </summary>
        private bool PodeMoverProdutoAdicionalParaBaixo(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            if (Item?.ProdutosAdicionaisComanda == null || produtoAdicional == null) return false;
            var indiceProdutoAdicional = Item.ProdutosAdicionaisComanda.IndexOf(produtoAdicional);
            return indiceProdutoAdicional != Item.ProdutosAdicionaisComanda.Count - 1;
        }

        private void RemoverProdutoAdicional(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            Item.ProdutosAdicionaisComanda.Remove(produtoAdicional);
        }

        /// <summary>
        /// Enabled only when the row is actually in Item's list, since IndexOf returns -1
        /// otherwise.
        /// </summary>
        private bool PodeRemoverProdutoAdicional(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            if (Item?.ProdutosAdicionaisComanda == null || produtoAdicional == null) return false;
            var indiceProdutoAdicional = Item.ProdutosAdicionaisComanda.IndexOf(produtoAdicional);
            return indiceProdutoAdicional != -1;
        }

        #endregion
    }
}
