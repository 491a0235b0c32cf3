/*
 * Lists the extra items that can be printed on order slips, and lets staff delete one, ask for a
 * new one or an edit, or print a sample slip with the selected item. The constructor wires the
 * commands, loads the slip configuration synchronously and then starts the item search in the
 * background. Each data operation opens its own container from AppContainerFactory and disposes it
 * when done. Creating and editing are not done here: they are raised as OnNovo and OnEditar events
 * for the parent screen. Busy is raised around each background task and feeds every CanExecute
 * check.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Comanda.Complemento.ViewModel
{
    /// <summary>
    /// Every command except NovoCommand takes the row as its parameter and stays disabled while
    /// Busy is true or no row is given.
    /// </summary>
    public class ComplementoComandaItensViewModel : BaseViewModel
    {
        public ComplementoComandaItensViewModel()
        {
            NovoCommand = new RelayCommand(Novo);
            EditarCommand = new RelayCommand<ComplementoComandaEntity>(Editar, PodeEditar);
            ExcluirCommand = new RelayCommand<ComplementoComandaEntity>(ConfirmarExclusao, PodeExcluir);
            ImprimirCommand = new RelayCommand<ComplementoComandaEntity>(Imprimir, PodeImprimir);

            // The configuration is read before the item search starts, so ConfiguracaoComanda is
            // already set while the list is still loading.
            CarregarConfiguracaoComanda();
            PesquisarItensAsync();
        }

        public RelayCommand NovoCommand { get; }

        public RelayCommand<ComplementoComandaEntity> EditarCommand { get; }

        public RelayCommand<ComplementoComandaEntity> ExcluirCommand { get; }

        public RelayCommand<ComplementoComandaEntity> ImprimirCommand { get; set; }

        /// <summary>
        /// Selected row in the list; the parent screen watches this property's change notification.
        /// </summary>
        public ComplementoComandaEntity ItemAtual
        {
            get { return _itemAtual; }
            set
            {
                _itemAtual = value;
                OnPropertyChanged(nameof(ItemAtual));
            }
        }

        public List<ComplementoComandaEntity> Itens
        {
            get { return _itens; }
            // Replacing the list always clears the selection, so a reload never leaves ItemAtual
            // pointing at an entity from the old list.
            private set
            {
                _itens = value;
                ItemAtual = null;
                OnPropertyChanged(nameof(Itens));
            }
        }

        public ConfiguracaoComandaEntity ConfiguracaoComanda
        {
            get { return _configuracaoComanda; }
            set
            {
                _configuracaoComanda = value;
                OnPropertyChanged(nameof(ConfiguracaoComanda));
            }
        }

        private ConfiguracaoComandaEntity _configuracaoComanda;
        private ComplementoComandaEntity _itemAtual;
        private List<ComplementoComandaEntity> _itens;

        public event EventHandler OnNovo;

        public event EventHandler<ComplementoComandaEntity> OnEditar;

        /// <summary>
        /// Fire-and-forget: the caller returns at once, and Busy drops back to false only after
        /// PesquisarItens finishes, whether it succeeded or failed; a failure is shown.
        /// </summary>
        public void PesquisarItensAsync()
        {
            Busy = true;

            Task.Factory
                .StartNew(PesquisarItens)
                .ContinueWith(completedTask =>
                              {
                                  Busy = false;
                                  if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                              }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void PesquisarItens()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var repository = container.Resolve<IRepositorioComplementoComanda>();

                // The setter raises the change notifications from the background thread the search
                // runs on.
                Itens = repository.ObterLista();
            }
        }

        private void CarregarConfiguracaoComanda()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var repository = container.Resolve<IRepositorioConfiguracaoComanda>();

                ConfiguracaoComanda = repository.ObterConfiguracaoComanda();
            }
        }

        /// <summary>
        /// Builds a slip from the company record, a random phrase, the current slip configuration
        /// and the default price, then sends it to the slip service. The complement list holds
        /// the item given as the command parameter as its only entry.
        /// </summary>
        private void Imprimir(ComplementoComandaEntity entity)
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var empresa = container.Resolve<IRepositorioEmpresa>().ObterEmpresa();

                var frase = container.Resolve<IRepositorioFrase>().ObterFraseAleatoria();

                var configuracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>().ObterConfiguracaoComanda();

                var preco = container.Resolve<IRepositorioPreco>().ObterPrecoPadrao();

                // A sample weighing with fixed numbers: number 1 and a quantity and measured
                // weight of 0.243, priced at the default price's PrecoComum.
                var pesagem = new PesagemEntity
                              {
                                  Codigo = preco.Codigo(false),
                                  Numero = 1,
                                  Descricao = preco.Titulo,
                                  ValorUnitario = preco.PrecoComum,
                                  Quantidade = 0.243m,
                                  PesoAferido = 0.243m
                              };

                var complementos = new List<ComplementoComandaEntity> { entity };

                var comandaModel = new ComandaModel(empresa,
                                                    frase,
                                                    configuracaoComanda.ModeloComanda,
                                                    configuracaoComanda,
                                                    pesagem,
                                                    preco,
                                                    complementos);

                var servicoComanda = container.Resolve<IServicoComanda>();

                servicoComanda.Imprimir(comandaModel);
            }
        }

        private void Novo()
        {
            OnNovo?.Invoke(this, null);
        }


        private void Editar(ComplementoComandaEntity entity)
        {
            OnEditar?.Invoke(this, entity);
        }

        /// <summary>
        /// Nothing is deleted unless the user answers Yes; any other answer returns without
        /// changing anything.
        /// </summary>
        private void ConfirmarExclusao(ComplementoComandaEntity entity)
        {
            if (Dialog.Question("Deseja realmente excluir?", "Excluir") != System.Windows.MessageBoxResult.Yes)
            {
                return;
            }

            ExcluirAsync(entity.Id);
        }

        /// <summary>
        /// After the delete task ends, a failed delete is shown and the list is searched again.
        /// That search sets Busy to true again and clears it when the reload is done.
        /// </summary>
        private void ExcluirAsync(Guid complementoId)
        {
            Busy = true;

            Task.Factory
                .StartNew(() => { Excluir(complementoId); })
                .ContinueWith(task =>
                              {
                                  if (task.Exception != null) Dialog.Exception(task.Exception);
                                  PesquisarItensAsync();
                              }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The delete takes effect only when the unit of work is committed. Both are resolved from
        /// the same container.
        /// </summary>
        private static void Excluir(Guid complementoId)
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var repository = container.Resolve<IRepositorioComplementoComanda>();

                repository.Excluir(complementoId);

                var unitOfWork = container.Resolve<IUnitOfWork>();

                unitOfWork.Commit();
            }
        }

        private bool PodeEditar(ComplementoComandaEntity entity)
        {
            return !Busy && entity != null;
        }

        /// <summary>
        /// When the list holds exactly one item, delete is disabled, so the last item cannot be
        /// removed from this screen. With two items, either can be deleted.
        /// </summary>
        private bool PodeExcluir(ComplementoComandaEntity entity)
        {
            if (Itens != null &&
                Itens.Count == 1)
            {
                return false;
            }

            return !Busy && entity != null;
        }

        private bool PodeImprimir(ComplementoComandaEntity entity)
        {
            return !Busy && entity != null;
        }
    }
}
