/*
 * Backs the revenue report screen. It keeps a filter, loads revenue rows through
 * IRepositorioFaturamento and refreshes three chart models from ChartFaturamentoBuilder whenever
 * the rows change. Any change on the filter object re-runs the query, and the Itens setter then
 * rebuilds all three charts, so the filter, the grid and the charts stay in step without an
 * explicit search. Export and print both work on the rows currently loaded, and both are disabled
 * while there are none. Each query and each print resolves its services from a container that is
 * disposed when the call returns.
 */
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Relatorio.Faturamento.Excel;
using Dominio.Relatorio.Faturamento.Models;
using Dominio.Relatorio.Faturamento.Print;
using Dominio.Relatorio.Faturamento.QueryCommands;
using Dominio.Relatorio.Faturamento.Repositorios;
using Dominio.Relatorio.Shared.Models;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Cyriren.Application.Relatorio.Faturamento.Builders;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.PlainTextTable.Print;
using Print = Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;
using Cyriren.Wpf.Notification;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Relatorio.Faturamento.ViewModel
{
    public class FaturamentoViewModel : BaseViewModel
    {
        private ChartDataModel _chartFaturamentoTotal;
        private ChartDataModel _chartPesoTotalAferido;
        private ChartDataModel _chartQuantidadeComandasEmitidas;

        /// <summary>
        /// Current filter; it also supplies the grouping type and period that are printed in the
        /// report header.
        /// </summary>
        private FaturamentoQueryCommand _filtro;
        private List<FaturamentoModel> _itens;

        public FaturamentoViewModel()
        {
            ExportarCommand = new RelayCommand(Exportar, PodeExportar);
            ImprimirCommand = new RelayCommand(Imprimir, PodeImprimir);
            PesquisarCommand = new RelayCommand(PesquisarItens);
            LimparCommand = new RelayCommand(Limpar);
            // Runs after all commands exist, so the screen opens with a default filter already
            // applied and its charts filled; building this view model hits the database.
            Limpar();
        }

        public FaturamentoQueryCommand Filtro
        {
            get => _filtro;

            set
            {
                _filtro = value;
                if (_filtro != null)
                {
                    // Detaching first keeps one handler when the same instance is reassigned;
                    // without it, each property change would start repeated queries.
                    _filtro.PropertyChanged -= FiltroPropertyChanged;
                    _filtro.PropertyChanged += FiltroPropertyChanged;
                }
                OnPropertyChanged(nameof(Filtro));
            }
        }

        public RelayCommand ExportarCommand { get; }
        public RelayCommand ImprimirCommand { get; }
        public RelayCommand PesquisarCommand { get; }
        public RelayCommand LimparCommand { get; }

        public ChartDataModel ChartFaturamentoTotal
        {
            get => _chartFaturamentoTotal;

            set
            {
                _chartFaturamentoTotal = value;
                OnPropertyChanged(nameof(ChartFaturamentoTotal));
            }
        }

        public ChartDataModel ChartPesoTotalAferido
        {
            get => _chartPesoTotalAferido;

            set
            {
                _chartPesoTotalAferido = value;
                OnPropertyChanged(nameof(ChartPesoTotalAferido));
            }
        }

        public ChartDataModel ChartQuantidadeComandasEmitidas
        {
            get => _chartQuantidadeComandasEmitidas;

            set
            {
                _chartQuantidadeComandasEmitidas = value;
                OnPropertyChanged(nameof(ChartQuantidadeComandasEmitidas));
            }
        }

        public List<FaturamentoModel> Itens
        {
            get => _itens;

            set
            {
                _itens = value;
                OnPropertyChanged(nameof(Itens));
                // All three charts are rebuilt on every assignment from this list, so a query
                // result is never shown with charts from a previous one.
                AtualizarGrafico();
            }
        }
        
        private void FiltroPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PesquisarItens();
        }

        private void Exportar()
        {
            var dialog = new SaveFileDialog
            {
                FileName = "faturamento.xlsx",
                Filter = "Excel Files|*.xlsx"
            };

            // A dialog closed without saving returns false or null, and either one cancels the
            // export.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var excel = FaturamentoExcel.ToExcel(Itens);

            // The chosen file is overwritten without asking again, then opened in the program
            // associated with .xlsx.
            File.WriteAllBytes(dialog.FileName, excel);
            Process.Start(dialog.FileName);
        }

        private bool PodeExportar()
        {
            // Exporting is enabled only when rows exist, so FaturamentoExcel is never called from
            // the button with an empty or null list.
            return Itens != null && Itens.Count > 0;
        }

        private void Imprimir()
        {
            using (var container = AppContainerFactory.New())
            {
                var repoConf = container.Resolve<IRepositorioConfiguracaoImpressora>();
                // Printer configuration gives the port, the printer model, the link type, the
                // characters per line for each font size, and whether to cut the paper.
                var config = repoConf.ObterConfiguracaoImpressora();

                var repoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var configComanda = repoComanda.ObterConfiguracaoComanda();

                // Unlike the hourly report, the print model also carries Filtro.TipoAgrupamento,
                // so the receipt shows how the rows were grouped.
                var model = new FaturamentoPrintModel(Filtro.TipoAgrupamento, Filtro.Inicio, Filtro.Fim, Itens);

                // Stubble fills the revenue template resource with the model and yields the plain
                // text that PrintCollection lays out by font width.
                var printText = StubbleHelper.Parse(Dominio.Resources.Relatorios.RelatorioFaturamento, model);

                var printOptions = new Print.PrintOptions(config.PortName, 
                    config.QuantidadeCaracteresFontePequena, 
                    config.QuantidadeCaracteresFonteMedia, 
                    config.QuantidadeCaracteresFonteGrande);

                var barcodeType = configComanda.ModeloCodigo;

                var printCollection = new Print.PrintCollection(printOptions, printText, barcodeType);

                // The factory picks the implementation from printer model and communication type;
                // printing comes first, and the partial cut follows only when
                // CortarPapelAoFinalDaImpressao is set.
                var printService = container.Resolve<IPrintServiceFactory>()
                    .PrintService(config.ModeloImpressora, config.TipoComunicacaoImpressora);

                printService.Print(printCollection);

                if (config.CortarPapelAoFinalDaImpressao)
                {
                    printService.Cut(config.PortName, Legacy.PlainTextTable.Print.Enums.CutType.PartialPaperCut);
                }
            }
        }

        private bool PodeImprimir()
        {
            // Same rule as PodeExportar: printing needs at least one loaded row.
            return Itens != null && Itens.Count > 0;
        }

        private void AtualizarGrafico()
        {
            ChartFaturamentoTotal = ChartFaturamentoBuilder.FaturamentoTotal(Itens);
            ChartPesoTotalAferido = ChartFaturamentoBuilder.PesoTotalAferido(Itens);
            ChartQuantidadeComandasEmitidas = ChartFaturamentoBuilder.QuantidadeComandasEmitidas(Itens);
        }

        private void Limpar()
        {
            Filtro = new FaturamentoQueryCommand();
            // A newly assigned filter raises no change event of its own, so the query is triggered
            // here.
            PesquisarItens();
        }

        private void PesquisarItens()
        {
            using (var container = AppContainerFactory.New())
            {
                var repoFaturamento = container.Resolve<IRepositorioFaturamento>();
                // The returned list goes through the Itens setter, which notifies the view and
                // refreshes the charts before the container is disposed.
                Itens = repoFaturamento.ObterFaturamento(Filtro);
            }
        }
    }
}
