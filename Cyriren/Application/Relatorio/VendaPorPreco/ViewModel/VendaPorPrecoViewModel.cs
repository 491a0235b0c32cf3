/*
 * Drives the sales-by-price report screen, which holds a filter, the rows queried with it and a
 * pie chart built from those rows. Every change to the filter runs the query again through a
 * repository resolved from a fresh container. Every assignment of the row list rebuilds the chart,
 * so filter, rows and chart stay in step without explicit refresh calls. Export writes the rows to
 * an .xlsx file the user picks and then opens it. Print fills a text template with the rows and
 * sends it to the configured receipt printer.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using Cyriren.Application.Relatorio.VendaPorPreco.Builders;
using Cyriren.DependencyInjection;
using Cyriren.Wpf.ViewModel;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Relatorio.Shared.Models;
using Dominio.Relatorio.VendaPorPreco.Excel;
using Dominio.Relatorio.VendaPorPreco.Models;
using Dominio.Relatorio.VendaPorPreco.Print;
using Dominio.Relatorio.VendaPorPreco.QueryCommands;
using Dominio.Relatorio.VendaPorPreco.Repositorios;
using Dominio.Resources;
using Cyriren.Helpers;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;

namespace Cyriren.Application.Relatorio.VendaPorPreco.ViewModel {
    public class VendaPorPrecoViewModel : BaseViewModel {

        private ChartDataModel _chartTotalPorPreco;
        private VendaPorPrecoQueryCommand _filtro;
        private List<VendaPorPrecoModel> _itens;

        /// <summary>
        /// Limpar both creates the default filter and runs the first query, so the screen opens
        /// already populated and Filtro is never null afterwards.
        /// </summary>
        public VendaPorPrecoViewModel() {
            ExportarCommand = new RelayCommand(Exportar, PodeExportar);
            ImprimirCommand = new RelayCommand(Imprimir, PodeImprimir);
            PesquisarCommand = new RelayCommand(PesquisarItens);
            LimparCommand = new RelayCommand(Limpar);
            Limpar();
        }

        public VendaPorPrecoQueryCommand Filtro {
            get => _filtro;
            set {
                _filtro = value;
                if (value != null) {
                    // Removing before adding means a filter assigned twice still triggers only one
                    // query per change.
                    value.PropertyChanged -= FiltroPropertyChanged;
                    value.PropertyChanged += FiltroPropertyChanged;
                }
                OnPropertyChanged(nameof(Filtro));
            }
        }

        public List<VendaPorPrecoModel> Itens {
            get => _itens;
            set {
                _itens = value;
                OnPropertyChanged(nameof(Itens));
                // The chart is rebuilt on every assignment, including the one each query makes.
                AtualizarGrafico();
            }
        }

        public RelayCommand ExportarCommand { get; }
        public RelayCommand ImprimirCommand { get; }
        public RelayCommand PesquisarCommand { get; }
        public RelayCommand LimparCommand { get; }

        public ChartDataModel ChartTotalPorPreco {
            get => _chartTotalPorPreco;
            set {
                _chartTotalPorPreco = value;
                OnPropertyChanged(nameof(ChartTotalPorPreco));
            }
        }

        /// <summary>
        /// Any filter property change, such as a date edit, starts a new query at once; the search
        /// command only repeats it.
        /// </summary>
        private void FiltroPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            PesquisarItens();
        }

        private void Exportar() {
            var dialog = new SaveFileDialog {
                FileName = "vendas-por-preco.xlsx",
                Filter = "Excel Files|*.xlsx",
            };

            // A cancelled dialog (false or null result) leaves without writing anything.
            if (dialog.ShowDialog() != true)
                return;

            // The workbook is built as a byte array and written in one call, replacing any
            // existing file of that name.
            var excel = VendaPorPrecoExcel.ToExcel(Itens);
            File.WriteAllBytes(dialog.FileName, excel);

            // Opens the saved file with the program the system associates with .xlsx.
            Process.Start(dialog.FileName);
        }

        /// <summary>
        /// Export and print both stay disabled while the list is null or empty.
        /// </summary>
        private bool PodeExportar() {
            return Itens != null && Itens.Count > 0;
        }

        private void Imprimir() {
            // Services come from a short-lived container that is disposed when the method returns.
            using var container = AppContainerFactory.New();

            var repoConfigImpressora = container.Resolve<IRepositorioConfiguracaoImpressora>();
            var configuracaoImpressora = repoConfigImpressora.ObterConfiguracaoImpressora();

            var repoConfigComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
            var configuracaoComanda = repoConfigComanda.ObterConfiguracaoComanda();

            // The printout carries the filter's start and end together with the rows currently
            // shown.
            var model = new VendaPorPrecoPrintModel(Filtro.Inicio, Filtro.Fim, Itens);

            var text = StubbleHelper.Parse(Relatorios.RelatorioVendaPorPreco, model);
            // Printer port and the three character counts, for small, medium and large font, come
            // from the printer configuration.
            var printOptions = new PrintOptions(configuracaoImpressora.PortName, configuracaoImpressora.QuantidadeCaracteresFontePequena, configuracaoImpressora.QuantidadeCaracteresFonteMedia, configuracaoImpressora.QuantidadeCaracteresFonteGrande);
            var printTipoCodigo = configuracaoComanda.ModeloCodigo;
            var collection = new PrintCollection(printOptions, text, printTipoCodigo);

            // The concrete print service is chosen by printer model and communication type.
            var printService = container.Resolve<IPrintServiceFactory>().PrintService(configuracaoImpressora.ModeloImpressora, configuracaoImpressora.TipoComunicacaoImpressora);
            printService.Print(collection);

            // Cutting is a separate command sent to the same port, and only when configured.
            if (configuracaoImpressora.CortarPapelAoFinalDaImpressao)
                printService.Cut(configuracaoImpressora.PortName);
        }

        private bool PodeImprimir() {
            return Itens != null && Itens.Count > 0;
        }

        private void AtualizarGrafico() {
            // Each rebuild replaces the whole chart object, so bindings pick up the new series
            // through this property's change notification.
            ChartTotalPorPreco = ChartTotalPorPrecoBuilder.Build(Itens);
        }

        private void Limpar() {
            Filtro = new VendaPorPrecoQueryCommand();
            PesquisarItens();
        }

        private void PesquisarItens() {
            using var container = AppContainerFactory.New();
            var repoVendaPorPreco = container.Resolve<IRepositorioVendaPorPreco>();

            Itens = repoVendaPorPreco.ObterPesagens(Filtro);
        }
    }
}
