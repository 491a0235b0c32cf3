/*
 * Shows today's price and all-you-can-eat value. PesquisarItensAsync sets Busy, loads the default
 * price record on a worker task, then copies the price and all-you-can-eat fields that match the
 * price type set for the current weekday. All values are notifying properties with the view as its
 * own DataContext, and Busy is lowered when the task finishes.
 */
using System;
using System.ComponentModel;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;
using Dominio.Cadastro.Preco.Repositorios;
using Cyriren.Helpers;
using Dominio.Properties;

namespace Cyriren.Application.Relatorio.Dashboard.Tiles.View
{
    public partial class PrecoDiaView : INotifyPropertyChanged
    {
        private bool _busy;

        /// <summary>
        /// Default price record, holding a price and an all-you-can-eat value for each price type,
        /// plus an indexer that gives the price type for a weekday.
        /// </summary>
        private PrecoEntity _item;

        private decimal _precoDiaAtual;

        private TipoPreco _tipoPrecoDia;

        private decimal _valorAVontade;

        public PrecoDiaView()
        {
            InitializeComponent();
            DataContext = this;
        }

        public PrecoEntity Item
        {
            get => _item;
            set
            {
                _item = value;
                OnPropertyChanged(nameof(Item));
            }
        }

        public TipoPreco TipoPrecoDia
        {
            get => _tipoPrecoDia;
            set
            {
                _tipoPrecoDia = value;
                OnPropertyChanged(nameof(TipoPrecoDia));
            }
        }

        public decimal PrecoDiaAtual
        {
            get => _precoDiaAtual;
            set
            {
                _precoDiaAtual = value;
                OnPropertyChanged(nameof(PrecoDiaAtual));
            }
        }

        public decimal ValorAVontade
        {
            get => _valorAVontade;
            set
            {
                _valorAVontade = value;
                OnPropertyChanged(nameof(ValorAVontade));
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
                var repositorio = container.Resolve<IRepositorioPreco>();
                Item = repositorio.ObterPrecoPadrao();
                // Runs inside the using block right after Item is set, because the switch reads
                // from Item. Item must not be null at this point.
                VerificarDiaTipoPreco();
            }
        }

        private void VerificarDiaTipoPreco()
        {
            // Uses the machine's local date, so the tile always reflects the day the query runs
            // rather than a chosen date.
            var diaSemana = DateTime.Today.DayOfWeek;
            // Weekday lookup. For example, on a Saturday set up as Especial this yields
            // TipoPreco.Especial, and the switch then copies PrecoEspecial and
            // ValorAVontadeDiaEspecial.
            TipoPrecoDia = Item[diaSemana];
            switch (TipoPrecoDia)
            {
                case TipoPreco.Comum:
                    PrecoDiaAtual = Item.PrecoComum;
                    ValorAVontade = Item.ValorAVontadeDiaComum;
                    break;
                case TipoPreco.Especial:
                    PrecoDiaAtual = Item.PrecoEspecial;
                    ValorAVontade = Item.ValorAVontadeDiaEspecial;
                    break;
                case TipoPreco.Especial2:
                    PrecoDiaAtual = Item.PrecoEspecial2;
                    ValorAVontade = Item.ValorAVontadeDiaEspecial2;
                    break;
                // Any other price type leaves PrecoDiaAtual and ValorAVontade at their previous
                // values, which are zero on the first load.
                default:
                    return;
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
