/*
 * Backs the list of price tables. It loads them on a worker task, reloads on every change of the
 * filter text, and orders them by Padrao descending, then by TeclaAtalho. New and edit requests
 * are only raised as events for the owning view model to handle. Deletion asks for confirmation,
 * then deletes and commits in its own container on a worker task, then reloads the list. Printing
 * fills the ListaPrecos template from the given tables and sends the text to the configured
 * receipt printer, cutting the paper when the configuration asks for it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Wpf.Dialogs;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Print;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Resources;
using Cyriren.Wpf.ViewModel;
using Cyriren.Legacy.UnitOfWork;

#endregion

namespace Cyriren.Application.Cadastro.Preco.ViewModel
{
    public class PrecoItensViewModel : BaseViewModel
    {
        #region Fields

        private string _filtro;
        private PrecoEntity _itemAtual;
        private List<PrecoEntity> _itens;
        private int _pesquisa;

        #endregion

        #region Initialize

        public PrecoItensViewModel()
        {
            NovoCommand = new RelayCommand(Novo);
            EditarCommand = new RelayCommand<PrecoEntity>(Editar, PodeEditar);
            ExcluirCommand = new RelayCommand<PrecoEntity>(ConfirmarExclusao, PodeExcluir);
            ImprimirPrecosCommand = new RelayCommand<List<PrecoEntity>>(ImprimirPrecos, PodeImprimirPrecos);

            // The first load starts as soon as the view model is created.
            PesquisarItensAsync();
        }

        #endregion

        #region Commands

        public RelayCommand NovoCommand { get; }
        public RelayCommand<PrecoEntity> EditarCommand { get; }
        public RelayCommand<PrecoEntity> ExcluirCommand { get; }
        public RelayCommand<List<PrecoEntity>> ImprimirPrecosCommand { get; }

        #endregion

        #region Public Properties

        public PrecoEntity ItemAtual
        {
            get { return _itemAtual; }
            set
            {
                _itemAtual = value;
                OnPropertyChanged("ItemAtual");
            }
        }

        public List<PrecoEntity> Itens
        {
            get { return _itens; }
            private set
            {
                _itens = value;
                // A new list always clears the selection. PrecoViewModel reacts to that ItemAtual
                // change by closing any open edit form.
                ItemAtual = null;
                OnPropertyChanged("Itens");
            }
        }

        public string Filtro
        {
            get { return _filtro; }
            set
            {
                _filtro = value;
                // Every assignment starts its own search; of overlapping searches only the latest
                // assigns Itens when it finishes.
                PesquisarItensAsync();
                OnPropertyChanged("Filtro");
            }
        }

        #endregion

        #region Events

        public event EventHandler OnNovo;
        public event EventHandler<PrecoEntity> OnEditar;

        #endregion

        #region Pesquisar

        public void PesquisarItensAsync()
        {
            Busy = true;

            // A search overtaken by a newer one is dropped. The latest clears Busy whether it
            // finished normally or threw, and shows its list or its failure.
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

        private List<PrecoEntity> PesquisarItens()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioPreco>();
                // Entries with the higher Padrao come first, and ties are ordered by TeclaAtalho
                // ascending.
                return repositorio.ObterLista(Filtro)
                    .OrderByDescending(o => o.Padrao)
                    .ThenBy(t => t.TeclaAtalho).ToList();
            }
        }

        #endregion

        #region Novo

        private void Novo()
        {
            // No table is passed, so the owner opens a blank form.
            OnNovo?.Invoke(this, null);
        }

        #endregion

        #region Editar

        private void Editar(PrecoEntity entity)
        {
            OnEditar?.Invoke(this, entity);
        }

        #endregion

        #region Excluir

        private void ConfirmarExclusao(PrecoEntity entity)
        {
            // Any answer other than Yes stops here and deletes nothing.
            if (Dialog.Question("Deseja realmente excluir?", "Excluir") != System.Windows.MessageBoxResult.Yes) return;

            ExcluirAsync(entity.Id);
        }

        private void ExcluirAsync(Guid precoId)
        {
            Busy = true;
            // Busy stays set through the delete and the reload that follows, and the reload's own
            // continuation clears it. The reload runs whether the delete finished normally or
            // threw, after a failed delete is shown.
            Task.Factory.StartNew(() => Excluir(precoId))
                .ContinueWith(e =>
                {
                    if (e.Exception != null) Dialog.Exception(e.Exception);
                    PesquisarItensAsync();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static void Excluir(Guid precoId)
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioPreco>();
                // Delete and commit use the same container, so the commit covers the deletion.
                repositorio.Excluir(precoId);

                var unitOfWork = container.Resolve<IUnitOfWork>();
                unitOfWork.Commit();
            }
        }

        #endregion

        #region Imprimir preços

        /// <summary>
        /// Runs on the calling thread, unlike search and delete, and uses only the tables passed as
        /// the command parameter plus the stored configuration.
        /// </summary>
        private static void ImprimirPrecos(List<PrecoEntity> precos)
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioConfiguracaoImpressora = container.Resolve<IRepositorioConfiguracaoImpressora>();
                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var factory = container.Resolve<IPrintServiceFactory>();

                var configuracaoImpressora = repositorioConfiguracaoImpressora.ObterConfiguracaoImpressora();
                var configuracaoComanda = repositorioConfiguracaoComanda.ObterConfiguracaoComanda();

                var printModel = new PrecosPrintModel(precos);

                // The ListaPrecos template is rendered through StubbleHelper.Parse with the model
                // built from the given tables.
                var content = Legacy.Stubble.Helpers.StubbleHelper.Parse(Relatorios.ListaPrecos, printModel);
                // Port and line widths for small, medium and large fonts come from the printer
                // configuration.
                var printOptions = new Legacy.PlainTextTable.Print.Print.PrintOptions(configuracaoImpressora.PortName,
                    configuracaoImpressora.QuantidadeCaracteresFontePequena,
                    configuracaoImpressora.QuantidadeCaracteresFonteMedia,
                    configuracaoImpressora.QuantidadeCaracteresFonteGrande);
                // The barcode model comes from the comanda configuration, not from the printer's.
                var printCollection = new Legacy.PlainTextTable.Print.Print.PrintCollection(printOptions, content, configuracaoComanda.ModeloCodigo);
                // The print service is chosen by printer model and communication type.
                var printer = factory.PrintService(configuracaoImpressora.ModeloImpressora, configuracaoImpressora.TipoComunicacaoImpressora);

                printer.Print(printCollection);

                // The paper is cut only after printing, and only when the configuration asks for
                // it.
                if (configuracaoImpressora.CortarPapelAoFinalDaImpressao)
                {
                    printer.Cut(configuracaoImpressora.PortName, Legacy.PlainTextTable.Print.Enums.CutType.FullPaperCut);
                }
            }
        }

        #endregion

        #region Habilitar desabilitar comandos

        private bool PodeEditar(PrecoEntity entity)
        {
            return !Busy && entity != null;
        }

        private bool PodeExcluir(PrecoEntity entity)
        {
            // With exactly one table listed, delete is disabled, so the last remaining table
            // cannot be removed through this command.
            if (Itens != null && Itens.Count == 1) return false;

            return !Busy && entity != null;
        }

        private static bool PodeImprimirPrecos(List<PrecoEntity> precos)
        {
            // At least one table is needed; a null or empty list disables printing.
            return precos != null && precos.Count != 0;
        }

        #endregion
    }
}
