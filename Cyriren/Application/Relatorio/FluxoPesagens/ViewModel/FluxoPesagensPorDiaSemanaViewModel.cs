/*
 * Shows weighing flow grouped by weekday for a filtered period, as a table and two charts: average
 * orders issued and total revenue. It can export to .xlsx and print on the configured receipt
 * printer. Every search runs synchronously in a fresh container scope, without Busy, and assigns
 * Itens, whose setter rebuilds both charts. Changing any filter property or clearing the filter
 * triggers that same search.
 */
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Relatorio.FluxoPesagens.Excel;
using Dominio.Relatorio.FluxoPesagens.Models;
using Dominio.Relatorio.FluxoPesagens.Print;
using Dominio.Relatorio.FluxoPesagens.QueryCommands;
using Dominio.Relatorio.FluxoPesagens.Repositorios;
using Dominio.Relatorio.Shared.Models;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Cyriren.Application.Relatorio.FluxoPesagens.Builders;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.PlainTextTable.Print;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Relatorio.FluxoPesagens.ViewModel
{
    public class FluxoPesagensPorDiaSemanaViewModel : BaseViewModel
    {
        public FluxoPesagensPorDiaSemanaViewModel()
        {
            // Unlike printing, exporting has no can-execute predicate, so this view model never
            // disables it.
            ExportarCommand = new RelayCommand(Exportar);
            ImprimirCommand = new RelayCommand(Imprimir, PodeImprimir);
            PesquisarCommand = new RelayCommand(PesquisarItens);
            LimparCommand = new RelayCommand(Limpar);
            // Loads the default filter's results so the table and charts are filled when the view
            // opens.
            Limpar();
        }

        #region propriedades;
        private FluxoPesagensQueryCommand _filtro;
        public FluxoPesagensQueryCommand Filtro
        {
            get => _filtro;
            set
            {
                _filtro = value;
                if (value != null)
                {
                    // Removing the handler before adding it keeps a single subscription if the
                    // same filter object is assigned twice.
                    value.PropertyChanged -= FiltroPropertyChanged;
                    value.PropertyChanged += FiltroPropertyChanged;
                }
                OnPropertyChanged();
            }
        }
        private ChartDataModel _chartQuantidadeMediaComandasEmitidas;
        public ChartDataModel ChartQuantidadeMediaComandasEmitidas
        {
            get => _chartQuantidadeMediaComandasEmitidas;
            set
            {
                _chartQuantidadeMediaComandasEmitidas = value;
                OnPropertyChanged();
            }
        }
        private ChartDataModel _chartFaturamentoTotal;
        public ChartDataModel ChartFaturamentoTotal
        {
            get => _chartFaturamentoTotal;
            set
            {
                _chartFaturamentoTotal = value;
                OnPropertyChanged();
            }
        }
        private List<FluxoPesagensPorDiaSemanaModel> _itens;
        public List<FluxoPesagensPorDiaSemanaModel> Itens
        {
            get => _itens;
            set
            {
                _itens = value;
                OnPropertyChanged();

                // Every assignment to Itens recomputes both charts right after notifying the table
                // binding, so the grid and the charts come from the same list.
                AtualizarGrafico();
            }
        }
        #endregion

        #region commands
        public RelayCommand ExportarCommand { get; }
        public RelayCommand ImprimirCommand { get; }
        public RelayCommand PesquisarCommand { get; }
        public RelayCommand LimparCommand { get; }
        #endregion

        #region eventos
        /// <summary>
        /// Filter edits re-query immediately on the thread that raised the change.
        /// </summary>
        private void FiltroPropertyChanged(object sender, PropertyChangedEventArgs e) => PesquisarItens();
        #endregion

        #region metodos privados
        private void Exportar()
        {
            var dialog = new SaveFileDialog
            {
                FileName = "fluxo-pesagens-por-dia-semana.xlsx",
                Filter = "Excel Files|*.xlsx"
            };

            // Anything other than true, including a cancelled dialog, returns without writing.
            if (dialog.ShowDialog() != true) return;

            var excel = FluxoPesagensPorDiaSemanaExcel.ToExcel(Itens);
            // Any existing file at the chosen path is replaced, and the file is then opened with
            // the program associated with .xlsx.
            File.WriteAllBytes(dialog.FileName, excel);

            Process.Start(dialog.FileName);
        }
        private void Imprimir()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorioConfiguracaoImpressora = container.Resolve<IRepositorioConfiguracaoImpressora>();
                // The printer settings give the port, the character counts per font size, the
                // model and communication type that pick the print service, and the cut option.
                var impressora = repositorioConfiguracaoImpressora.ObterConfiguracaoImpressora();

                var repositorioConfiguracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var configuracaoComanda = repositorioConfiguracaoComanda.ObterConfiguracaoComanda();

                // The generic print model carries the period and the weekday rows into the
                // weighing-flow template.
                var model = new FluxoPesagemPrintModel<FluxoPesagensPorDiaSemanaModel>(Filtro.Inicio, Filtro.Fim, Itens);
                var printText = StubbleHelper.Parse(Dominio.Resources.Relatorios.RelatorioFluxoPesagem, model);

                var printOptions = new PrintOptions
                (
                    impressora.PortName,
                    impressora.QuantidadeCaracteresFontePequena,
                    impressora.QuantidadeCaracteresFonteMedia,
                    impressora.QuantidadeCaracteresFonteGrande
                );

                var barCodeType = configuracaoComanda.ModeloCodigo;
                var printCollection = new PrintCollection(printOptions, printText, barCodeType);

                var serviceFactory = container.Resolve<IPrintServiceFactory>();
                var printService = serviceFactory.PrintService(impressora.ModeloImpressora, impressora.TipoComunicacaoImpressora);
                printService.Print(printCollection);

                if (impressora.CortarPapelAoFinalDaImpressao)
                    printService.Cut(impressora.PortName, CutType.FullPaperCut);
            }
        }
        /// <summary>
        /// Printing needs at least one weekday row, and a null list also disables it.
        /// </summary>
        private bool PodeImprimir() => Itens != null && Itens.Count != 0;
        private void AtualizarGrafico()
        {
            // Both charts are built from the same Itens list, one for average orders and one for
            // total revenue.
            ChartQuantidadeMediaComandasEmitidas = ChartPesagensPorDiaSemanaBuilder.QuantidadeMediaComandasEmitidas(Itens);
            ChartFaturamentoTotal = ChartPesagensPorDiaSemanaBuilder.FaturamentoTotal(Itens);
        }
        private void Limpar()
        {
            // Assigning the new filter does not itself search, so the call below does.
            Filtro = new FluxoPesagensQueryCommand();
            PesquisarItens();
        }
        private void PesquisarItens()
        {
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioFluxoPesagens>();
                Itens = repositorio.ObterFluxoPesagensPorDiaSemana(Filtro);
            }
        }
        #endregion
    }
}
