/*
 * Sums up one day's weighings and prints the daily report. Calling PesquisarItensAsync, or
 * assigning DataAtual, queries the weighings for DataAtual through a fresh DI container, and
 * Calcular turns them into an order count, total kilos and total value. ImprimirRelatorioCommand
 * queries the same day again and fills the daily report template with company data and the
 * weighings. It sends the result to the configured receipt printer and cuts the paper when the
 * printer configuration asks for it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Relatorio.Dashboard.Print;
using Dominio.Relatorio.ListagemPesagens.QueryCommands;
using Dominio.Relatorio.ListagemPesagens.Repositorios;
using Dominio.Resources;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.Helpers;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;
using Dominio.Properties;

namespace Cyriren.Application.Relatorio.Dashboard.Tiles.View
{
    public partial class ResumoDiaView : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at the current date and time. The initializer sets the field directly, so no
        /// query runs until PesquisarItensAsync is called or DataAtual is set.
        /// </summary>
        private DateTime _dataAtual = System.DateTime.Now;

        private bool _busy;

        private decimal _quantidadeComandas;

        private decimal _quiloTotal;

        private decimal _valorTotal;

        public ResumoDiaView()
        {
            // Created before InitializeComponent so XAML bindings to the command resolve. With no
            // canExecute delegate, the command is always enabled.
            ImprimirRelatorioCommand = new RelayCommand(ImprimirRelatorio);

            InitializeComponent();
            DataContext = this;
        }

        public RelayCommand ImprimirRelatorioCommand { get; }

        public DateTime DataAtual
        {
            get => _dataAtual;
            set
            {
                _dataAtual = value;
                // Reloads the summary synchronously on the setter's thread, before raising the
                // change, and without touching Busy.
                PesquisarItens();
                OnPropertyChanged(nameof(DataAtual));
            }
        }

        public decimal QuantidadeComandas
        {
            get => _quantidadeComandas;
            set
            {
                _quantidadeComandas = value;
                OnPropertyChanged(nameof(QuantidadeComandas));
            }
        }

        public decimal QuiloTotal
        {
            get => _quiloTotal;
            set
            {
                _quiloTotal = value;
                OnPropertyChanged(nameof(QuiloTotal));
            }
        }

        public decimal ValorTotal
        {
            get => _valorTotal;
            set
            {
                _valorTotal = value;
                OnPropertyChanged(nameof(ValorTotal));
            }
        }

        public bool Busy
        {
            get => _busy;
            set
            {
                _busy = value;
                OnPropertyChanged(nameof(Busy));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void PesquisarItensAsync()
        {
            Busy = true;
            System.Threading.Tasks.Task.Factory
                .StartNew(PesquisarItens)
                .ContinueWith((completedTask) =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Cyriren.Wpf.Dialogs.Dialog.Exception(completedTask.Exception);
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void PesquisarItens()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                // Start and end are the same DataAtual value; the repository decides how that
                // range maps to a day.
                var query = new ListagemPesagensQueryCommand
                {
                    Inicio = DataAtual,
                    Fim = DataAtual
                };

                var itens = container
                    .Resolve<IRepositorioListagemPesagens>()
                    .ObterPesagens(query);

                Calcular(itens);
            }
        }

        private void Calcular(System.Collections.Generic.IReadOnlyCollection<Dominio.Operacional.Pesagem.Entidades.PesagemEntity> itens)
        {
            // Count is converted to decimal, and DefaultIfEmpty makes an empty day give 0 for both
            // sums. Example: weighings of 0.5, 0.75 and 1.2 kg give QuiloTotal 2.45 with
            // QuantidadeComandas 3.
            QuantidadeComandas = itens.Count;
            QuiloTotal = itens.Select(s => s.PesoAferido).DefaultIfEmpty().Sum();
            ValorTotal = itens.Select(s => s.Total).DefaultIfEmpty().Sum();
        }

        private void ImprimirRelatorio()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var impressaoRepositorio = container.Resolve<IRepositorioConfiguracaoImpressora>();
                var comandaRepositorio = container.Resolve<IRepositorioConfiguracaoComanda>();
                var repositorio = container.Resolve<IRepositorioListagemPesagens>();
                var empresaRepositorio = container.Resolve<IRepositorioEmpresa>();
                var printFactory = container.Resolve<IPrintServiceFactory>();

                var query = new ListagemPesagensQueryCommand
                {
                    Inicio = DataAtual,
                    Fim = DataAtual
                };


                // The weighings are fetched again instead of reusing the on-screen totals, so the
                // print reflects the database at print time.
                var itens = repositorio.ObterPesagens(query);
                var configuracao = impressaoRepositorio.ObterConfiguracaoImpressora();
                var configuracaoComanda = comandaRepositorio.ObterConfiguracaoComanda();
                var empresa = empresaRepositorio.ObterEmpresa();
                var model = new RelatorioDiarioPrintModel(empresa, DataAtual, itens);

                // Renders the RelatorioDiario resource template against the model, producing the
                // text sent to the printer.
                var text = StubbleHelper.Parse(Relatorios.RelatorioDiario, model);

                // The port and the line widths for each font size (small, medium, large) come from
                // the printer configuration.
                var options = new PrintOptions(configuracao.PortName, configuracao.QuantidadeCaracteresFontePequena, configuracao.QuantidadeCaracteresFonteMedia, configuracao.QuantidadeCaracteresFonteGrande);

                // The barcode type is taken from the order-slip configuration.
                var barCodeType = configuracaoComanda.ModeloCodigo;

                var printCollection = new PrintCollection(options, text, barCodeType);
                // The print service implementation is chosen by printer model and communication
                // type.
                var printService = printFactory.PrintService(configuracao.ModeloImpressora, configuracao.TipoComunicacaoImpressora);
                printService.Print(printCollection);
                // Cut is issued only after Print returns, and only when the configuration enables
                // it.
                if (configuracao.CortarPapelAoFinalDaImpressao)
                {
                    printService.Cut(configuracao.PortName);
                }
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
