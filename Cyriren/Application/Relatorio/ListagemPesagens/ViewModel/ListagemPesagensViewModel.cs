/*
 * Lists recorded weighings that match a filter. It can export them to an .xlsx file, print them on
 * the configured receipt printer, and delete either the selected row or every listed row. Every
 * query and delete opens its own container scope and resolves repositories from it, and deletes
 * commit through the unit of work and then run the search again. Changing any filter property
 * re-queries at once on the thread that raised the change, while the search command runs on a
 * background task with Busy set. Export, print and delete-all need a non-empty Itens, and single
 * delete needs a selected ItemAtual.
 */
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Repositorios;
using Dominio.Relatorio.ListagemPesagens.Excel;
using Dominio.Relatorio.ListagemPesagens.Print;
using Dominio.Relatorio.ListagemPesagens.QueryCommands;
using Dominio.Relatorio.ListagemPesagens.Repositorios;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.PlainTextTable.Print;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Relatorio.ListagemPesagens.ViewModel
{
    public class ListagemPesagensViewModel : BaseViewModel
    {
        public ListagemPesagensViewModel()
        {
            ExportarCommand = new RelayCommand(Exportar, PodeExportar);
            ImprimirCommand = new RelayCommand(Imprimir, PodeImprimir);
            PesquisarCommand = new RelayCommand(PesquisarItensAsync);
            LimparCommand = new RelayCommand(Limpar);
            ExcluirCommand = new RelayCommand(Excluir, PodeExcluir);
            ExcluirTodosCommand = new RelayCommand(ExcluirTodos, PodeExcluirTodos);
            // Runs the first search with a default filter, so the screen opens already populated.
            Limpar();
        }

        #region propriedades;
        private ListagemPesagensQueryCommand _filtro;
        public ListagemPesagensQueryCommand Filtro
        {
            get => _filtro;
            set
            {
                _filtro = value;
                if (value != null)
                {
                    // Removing the handler before adding it keeps a single subscription when the
                    // same filter object is assigned again. A second subscription would run every
                    // search twice.
                    value.PropertyChanged -= FiltroPropertyChanged;
                    value.PropertyChanged += FiltroPropertyChanged;
                }
                OnPropertyChanged();
            }
        }
        private PesagemEntity _itemAtual;
        public PesagemEntity ItemAtual
        {
            get => _itemAtual;
            set
            {
                _itemAtual = value;
                OnPropertyChanged();
            }
        }
        private List<PesagemEntity> _itens;
        public List<PesagemEntity> Itens
        {
            get => _itens;
            set
            {
                _itens = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region commands
        public RelayCommand ExportarCommand { get; }
        public RelayCommand ImprimirCommand { get; }
        public RelayCommand PesquisarCommand { get; }
        public RelayCommand LimparCommand { get; }
        public RelayCommand ExcluirCommand { get; }
        public RelayCommand ExcluirTodosCommand { get; }
        #endregion

        #region eventos
        /// <summary>
        /// Runs the query synchronously on whatever thread raised the filter change and does not
        /// touch Busy.
        /// </summary>
        private void FiltroPropertyChanged(object sender, PropertyChangedEventArgs e) => PesquisarItens();
        #endregion

        #region metodos privados
        private void Exportar()
        {
            var dialog = new SaveFileDialog
            {
                FileName = "listagem-pesagens.xlsx",
                Filter = "Excel Files|*.xlsx"
            };

            // ShowDialog returns a nullable bool, and anything other than true, including a
            // cancelled dialog, leaves without writing.
            if (dialog.ShowDialog() != true) return;

            var excel = ListagemPesagensExcel.ToExcel(Itens);
            // WriteAllBytes replaces any existing file at that path. The file is then opened by
            // the shell with whatever program is associated with .xlsx.
            File.WriteAllBytes(dialog.FileName, excel);

            Process.Start(dialog.FileName);
        }
        private bool PodeExportar() => Itens != null && Itens.Count > 0;
        private void Imprimir()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioConfiguracaoImpressora = container.Resolve<IRepositorioConfiguracaoImpressora>();
                // The printer settings supply the port, the per-line character counts for the
                // three font sizes, the model and communication type that choose the print
                // service, and whether to cut the paper.
                var impressora = repositorioConfiguracaoImpressora.ObterConfiguracaoImpressora();

                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var configuracaoComanda = repositorioConfiguracaoComanda.ObterConfiguracaoComanda();

                var model = new ListagemPesagensPrintModel(Filtro.Inicio, Filtro.Fim, Itens);
                // The weighing-list template is rendered with the filter period and the listed
                // items into the text that goes to the printer.
                var printText = StubbleHelper.Parse(Dominio.Resources.Relatorios.RelatorioListagemPesagens, model);

                var printOptions = new PrintOptions
                (
                    impressora.PortName,
                    impressora.QuantidadeCaracteresFontePequena,
                    impressora.QuantidadeCaracteresFonteMedia,
                    impressora.QuantidadeCaracteresFonteGrande
                );

                // The barcode type comes from the comanda configuration, not from the printer
                // settings.
                var barCodeType = configuracaoComanda.ModeloCodigo;
                var printCollection = new PrintCollection(printOptions, printText, barCodeType);

                var serviceFactory = container.Resolve<IPrintServiceFactory>();
                var printService = serviceFactory.PrintService(impressora.ModeloImpressora, impressora.TipoComunicacaoImpressora);
                printService.Print(printCollection);

                // A full cut is sent on the same port after the Print call, but only when the
                // printer settings ask for it.
                if (impressora.CortarPapelAoFinalDaImpressao)
                    printService.Cut(impressora.PortName, CutType.FullPaperCut);
            }
        }
        private bool PodeImprimir() => Itens != null && Itens.Count > 0;
        private void PesquisarItensAsync()
        {
            Busy = true;
            Task
                .Factory
                .StartNew(PesquisarItens)
                .ContinueWith(completedTask =>
                {
                    // ContinueWith without options runs whether the search finished or threw, so
                    // Busy is cleared in both cases, and a failure is shown.
                    Busy = false;
                    if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void Limpar()
        {
            // Replacing the filter raises this view model's change, not the filter's own, so only
            // the explicit search below runs.
            Filtro = new ListagemPesagensQueryCommand();
            PesquisarItensAsync();
        }
        private void PesquisarItens()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioListagemPesagens>();
                Itens = repositorio.ObterPesagens(Filtro);
            }
        }
        private void Excluir()
        {
            // Any answer other than Yes, including closing the box, cancels.
            if (Dialog.Question("Deseja realmente excluir?", "Excluir") != MessageBoxResult.Yes) return;

            using (var container = AppContainerFactory.New())
            {
                var repositorioPesagem = container.Resolve<IRepositorioPesagem>();
                // Deletes by the selected row's Id and commits in one container scope, then
                // re-queries so the removed row leaves the list.
                repositorioPesagem.Excluir(ItemAtual.Id);

                var unitOfWork = container.Resolve<IUnitOfWork>();
                unitOfWork.Commit();
            }

            PesquisarItens();
        }
        private bool PodeExcluir() => ItemAtual != null;
        private void ExcluirTodos()
        {
            if (Dialog.Question("Deseja realmente excluir TODOS os itens listados?", "Excluir") != MessageBoxResult.Yes) return;

            using (var container = AppContainerFactory.New())
            {
                var repositorioPesagem = container.Resolve<IRepositorioPesagem>();
                var unitOfWork = container.Resolve<IUnitOfWork>();

                // Only the currently listed Ids are deleted, grouped by Chunk(100) with a commit
                // after each group. For example, 250 listed weighings give groups of 100, 100 and
                // 50 and three commits. Groups already committed stay deleted if a later group
                // fails.
                foreach (var chunk in Itens.Select(s => s.Id).Chunk(100))
                {
                    repositorioPesagem.Excluir(chunk);
                    unitOfWork.Commit();
                }
            }

            PesquisarItens();
        }
        private bool PodeExcluirTodos() => Itens != null && Itens.Count != 0;
        #endregion
    }
}
