/*
 * Lists ticket templates and handles deleting them and printing samples; creating and editing are
 * passed to a listener through the OnNovo and OnEditar events. The constructor loads the ticket
 * configuration synchronously, then loads the list on a background task. The configuration is kept
 * because deletion compares each template with the one it references. Each data access opens its
 * own container from AppContainerFactory and disposes it at the end, so no repository outlives one
 * operation. The Busy flag is raised during loads and deletes and feeds the can-execute checks of
 * the edit, delete and print commands.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Repositorios;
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

namespace Cyriren.Application.Cadastro.Comanda.Modelo.ViewModel
{
    public class ModeloComandaItensViewModel : BaseViewModel
    {
        private ConfiguracaoComandaEntity _configuracaoComanda;
        private ModeloComandaEntity _itemAtual;
        private List<ModeloComandaEntity> _itens;

        public ModeloComandaItensViewModel()
        {
            NovoCommand = new RelayCommand(Novo);
            EditarCommand = new RelayCommand<ModeloComandaEntity>(Editar, PodeEditar);
            ExcluirCommand = new RelayCommand<ModeloComandaEntity>(ConfirmarExclusao, PodeExcluir);
            ImprimirCommand = new RelayCommand<ModeloComandaEntity>(Imprimir, PodeImprimir);

            // Loaded first and synchronously, so ConfiguracaoComanda is set before any delete
            // confirmation reads its ModeloComandaId.
            CarregarConfiguracaoComanda();
            // Returns at once. Itens stays null until the background query assigns it, and
            // PodeExcluir does not treat a null list as blocking deletion.
            PesquisarItensAsync();
        }

        public RelayCommand NovoCommand { get; }
        public RelayCommand<ModeloComandaEntity> EditarCommand { get; }
        public RelayCommand<ModeloComandaEntity> ExcluirCommand { get; }
        public RelayCommand<ModeloComandaEntity> ImprimirCommand { get; set; }

        public ModeloComandaEntity ItemAtual
        {
            get { return _itemAtual; }
            set
            {
                _itemAtual = value;
                OnPropertyChanged(nameof(ItemAtual));
            }
        }

        public List<ModeloComandaEntity> Itens
        {
            get { return _itens; }
            private set
            {
                _itens = value;
                // Replacing the list clears the selection first, so a change of ItemAtual is
                // raised before the change of Itens. ModeloComandaViewModel reacts to that by
                // closing any open editor.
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

        public event EventHandler OnNovo;
        public event EventHandler<ModeloComandaEntity> OnEditar;

        public void PesquisarItensAsync()
        {
            Busy = true;
            // Busy is lowered on the UI thread, after PesquisarItens has run and assigned Itens, or
            // the search's failure is shown.
            Task.Factory.StartNew(PesquisarItens).ContinueWith(completedTask =>
            {
                Busy = false;
                if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void PesquisarItens()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioModeloComanda>();
                Itens = repositorio.ObterLista();
            }
        }

        private void CarregarConfiguracaoComanda()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioConfiguracaoComanda>();
                ConfiguracaoComanda = repositorio.ObterConfiguracaoComanda();
            }
        }

        /// <summary>
        /// Reads the company, a random phrase, the configuration, the default price and the active
        /// add-ons. It then hands the assembled ComandaModel to the ticket service for printing,
        /// all on the calling thread.
        /// </summary>
        private void Imprimir(ModeloComandaEntity entity)
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioEmpresa = container.Resolve<IRepositorioEmpresa>();
                var repositorioFrase = container.Resolve<IRepositorioFrase>();
                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var repositorioPreco = container.Resolve<IRepositorioPreco>();
                var repositorioComplementoComanda = container.Resolve<IRepositorioComplementoComanda>();

                var empresa = repositorioEmpresa.ObterEmpresa();
                var fraseEntity = repositorioFrase.ObterFraseAleatoria();
                var configuracao = repositorioConfiguracaoComanda.ObterConfiguracaoComanda();
                var preco = repositorioPreco.ObterPrecoPadrao();
                // A fixed weighing built from the default price. Code, description and unit price
                // come from preco, and Quantidade and PesoAferido both take the same constant, so
                // the sample prints an item without a real scale reading.
                var pesagem = new PesagemEntity
                {
                    Codigo = preco.Codigo(false),
                    Numero = 1,
                    Descricao = preco.Titulo,
                    ValorUnitario = preco.PrecoComum,
                    Quantidade = 0.243m,
                    PesoAferido = 0.243m
                };
                // The sample carries every active add-on from the repository, not just one.
                var complementos = repositorioComplementoComanda.Ativos();
                var comandaModel = new ComandaModel(empresa, fraseEntity, entity, configuracao, pesagem, preco, complementos);

                var servicoComanda = container.Resolve<IServicoComanda>();
                servicoComanda.Imprimir(comandaModel);
            }
        }

        private void Novo()
        {
            // Raised with null event args; the listener decides which editor to open.
            OnNovo?.Invoke(this, null);
        }

        private void Editar(ModeloComandaEntity entity)
        {
            OnEditar?.Invoke(this, entity);
        }

        private void ConfirmarExclusao(ModeloComandaEntity entity)
        {
            // The confirmation comes before the in-use check, so a user who answers anything but
            // Yes never sees the refusal message.
            if (Dialog.Question("Deseja realmente excluir?", "Excluir") != MessageBoxResult.Yes) return;

            // Compared with the configuration loaded in the constructor. A template whose Id
            // equals ModeloComandaId is refused and nothing is deleted.
            if (entity.Id == ConfiguracaoComanda.ModeloComandaId)
            {
                Dialog.Info("Impossível excluir, este template está sendo usado na Configuração da Comanda.",
                    "Não é permitido excluir esse item");
                return;
            }

            ExcluirAsync(entity.Id);
        }

        private void ExcluirAsync(Guid modeloId)
        {
            Busy = true;
            // Busy stays raised through the delete and is raised again by PesquisarItensAsync. The
            // list reloads after Excluir returns, a failed delete being shown first, and the
            // commands stay disabled until then.
            Task.Factory.StartNew(() => { Excluir(modeloId); }).ContinueWith(task =>
            {
                if (task.Exception != null) Dialog.Exception(task.Exception);
                PesquisarItensAsync();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static void Excluir(Guid modeloId)
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioModeloComanda>();
                var unitOfWork = container.Resolve<IUnitOfWork>();

                // The removal and the commit use services resolved from the same container, which
                // is disposed right after.
                repositorio.Excluir(modeloId);
                unitOfWork.Commit();
            }
        }

        private bool PodeEditar(ModeloComandaEntity entity)
        {
            return !Busy && entity != null;
        }

        private bool PodeExcluir(ModeloComandaEntity entity)
        {
            // Checked before Busy, so with exactly one template listed, deletion is disabled
            // whatever the selection. Example: Count 1 gives false; Count 2 with an entity
            // selected and Busy false gives true.
            if (Itens != null && Itens.Count == 1)
                return false;

            return !Busy && entity != null;
        }

        private bool PodeImprimir(ModeloComandaEntity entity)
        {
            return !Busy && entity != null;
        }
    }
}
