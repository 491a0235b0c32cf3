/*
 * Backs the hourly weighing-flow report screen. It holds a filter, loads per-hour rows from the
 * repository and turns them into two LiveCharts models, with commands to search, clear, export to
 * xlsx and print a receipt. Control runs one way: a new filter, or any property change on the
 * current one, triggers PesquisarItens. That call replaces Itens, and the Itens setter rebuilds
 * both charts through ChartPesagensPorHoraBuilder. Every query and every print opens its own
 * dependency container and disposes it at the end, so no resolved repository or print service
 * outlives one call.
 */
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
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
using Print = Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;
using Cyriren.Wpf.Notification;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Relatorio.FluxoPesagens.ViewModel
{
    public class FluxoPesagensPorHoraViewModel : BaseViewModel
    {
        private ChartDataModel _chartFaturamentoTotal;
        private ChartDataModel _chartQuantidadeMediaComandasEmitidas;

        /// <summary>
        /// Current filter; its PropertyChanged drives automatic re-querying through the Filtro
        /// setter.
        /// </summary>
        private FluxoPesagensQueryCommand _filtro;
        private List<FluxoPesagensPorHoraModel> _itens;

        public FluxoPesagensPorHoraViewModel()
        {
            ExportarCommand = new RelayCommand(Exportar);
            ImprimirCommand = new RelayCommand(Imprimir, PodeImprimir);
            PesquisarCommand = new RelayCommand(PesquisarItens);
            LimparCommand = new RelayCommand(Limpar);
            // Limpar runs last, after the commands exist, so a default filter and a first result
            // set with charts are ready before the view binds; constructing this view model
            // therefore already queries the repository.
            Limpar();
        }

        public FluxoPesagensQueryCommand Filtro
        {
            get => _filtro;
            
            set
            {
                _filtro = value;
                if (_filtro != null)
                {
                    // Removing before adding keeps exactly one subscription when the same instance
                    // is assigned again, so one property change never starts two queries.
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
        
        public ChartDataModel ChartQuantidadeMediaComandasEmitidas
        {
            get => _chartQuantidadeMediaComandasEmitidas;

            set
            {
                _chartQuantidadeMediaComandasEmitidas = value;
                OnPropertyChanged(nameof(ChartQuantidadeMediaComandasEmitidas));
            }
        }

        public ChartDataModel ChartFaturamentoTotal
        {
            get => _chartFaturamentoTotal;

            set
            {
                _chartFaturamentoTotal = value;
                OnPropertyChanged(nameof(ChartFaturamentoTotal));
            }
        }

        public List<FluxoPesagensPorHoraModel> Itens
        {
            get => _itens;

            set
            {
                _itens = value;
                OnPropertyChanged(nameof(Itens));
                // Charts are rebuilt on every assignment from this exact list; the builders need
                // it non-null, because their LINQ Select throws on null.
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
                FileName = "fluxo-pesagens-por-hora.xlsx",
                Filter = "Excel Files|*.xlsx"
            };

            // ShowDialog returns bool?, so both false and null (dialog closed without saving) end
            // the export here.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var excel = FluxoPesagensPorHoraExcel.ToExcel(Itens);

            // WriteAllBytes replaces any existing file at the chosen path; Process.Start then
            // opens it with the program associated with .xlsx.
            File.WriteAllBytes(dialog.FileName, excel);
            Process.Start(dialog.FileName);
        }

        private void Imprimir()
        {
            // Settings are read fresh on each print: port, model, link type and characters per
            // line for each font size from the printer configuration, and the barcode type from
            // the comanda configuration.
            using (var container = AppContainerFactory.New())
            {
                var repoConf = container.Resolve<IRepositorioConfiguracaoImpressora>();
                var config = repoConf.ObterConfiguracaoImpressora();

                var repoComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
                var configComanda = repoComanda.ObterConfiguracaoComanda();

                var model = new FluxoPesagemPrintModel<FluxoPesagensPorHoraModel>(Filtro.Inicio, Filtro.Fim, Itens);

                // Renders the report template resource with Stubble against the filter period and
                // the current rows, giving the text that is sent to the printer.
                var printText =
                    StubbleHelper.Parse(Dominio.Resources.Relatorios.RelatorioFluxoPesagem, model);

                var printOptions = new Print.PrintOptions(config.PortName,
                    config.QuantidadeCaracteresFontePequena,
                    config.QuantidadeCaracteresFonteMedia,
                    config.QuantidadeCaracteresFonteGrande);
                
                var barcodeType = configComanda.ModeloCodigo;

                var printCollection = new Print.PrintCollection(printOptions, printText, barcodeType);

                // The service is chosen by printer model and communication type; the partial cut
                // goes to the same port only after printing and only when the configuration asks
                // for it.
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
            // Controls bound to ImprimirCommand are disabled while there is no row, so printing
            // from the screen always has data to put in the template.
            return Itens != null && Itens.Count > 0;
        }

        private void AtualizarGrafico()
        {
            ChartQuantidadeMediaComandasEmitidas = ChartPesagensPorHoraBuilder.QuantidadeMediaComandasEmitidas(Itens);
            ChartFaturamentoTotal = ChartPesagensPorHoraBuilder.FaturamentoTotal(Itens);
        }

        private void Limpar()
        {
            Filtro = new FluxoPesagensQueryCommand();
            // Assigning a new filter raises no PropertyChanged on the filter itself, so the search
            // has to be run explicitly here.
            PesquisarItens();
        }

        private void PesquisarItens()
        {
            using (var container = AppContainerFactory.New())
            {
                var repoFluxoPesagens = container.Resolve<IRepositorioFluxoPesagens>();
                Itens = repoFluxoPesagens.ObterFluxoPesagensPorHora(Filtro);
            }
        }
    }
}
