/*
 * Shows the revenue ranking in a tile that binds to itself. ObterRankingAsync raises Busy, loads
 * the ranking from the billing repository on a worker task inside a short-lived DI container,
 * wraps each entry in a RankingModel and publishes the list through Itens. Bindings refresh
 * through PropertyChanged, and Busy drops once the task ends.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Dominio.Relatorio.Faturamento.Repositorios;
using Cyriren.Application.Relatorio.Dashboard.Tiles.Models;
using Cyriren.Helpers;
using Dominio.Properties;

namespace Cyriren.Application.Relatorio.Dashboard.Tiles.View
{
    public partial class RankingView : INotifyPropertyChanged
    {
        private bool _busy;

        private List<RankingModel> _itens;

        public RankingView()
        {
            InitializeComponent();
            // The view is its own binding source, so the XAML reads Itens and Busy straight from
            // these properties.
            DataContext = this;
        }

        public List<RankingModel> Itens
        {
            get => _itens;
            set
            {
                _itens = value;
                OnPropertyChanged(nameof(Itens));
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

        public void ObterRankingAsync()
        {
            Busy = true;
            // Busy is cleared in a continuation, which runs whether ObterRanking completes or
            // throws, so the indicator is lowered either way; a failure is shown.
            System.Threading.Tasks.Task.Factory
                .StartNew(ObterRanking)
                .ContinueWith((completedTask) =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Cyriren.Wpf.Dialogs.Dialog.Exception(completedTask.Exception);
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterRanking()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioFaturamento>();
                var itens = repositorio.ObterRanking();
                // Each model receives the full ranking list as well as its own entry. ToList
                // builds the list before the container is disposed.
                Itens = itens
                    .Select(item => new RankingModel(itens, item))
                    .ToList();
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
