/*
 * The dashboard page: hosts the day summary, price of the day and ranking tiles. The tiles bind to
 * themselves and load nothing on their own, so each time the page is shown it starts their loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyriren.Application.Relatorio.Dashboard.View
{
    public partial class Dashboard : UserControl
    {
        public Dashboard()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ResumoDia.PesquisarItensAsync();
            PrecoDia.PesquisarItensAsync();
            Ranking.ObterRankingAsync();
        }
    }
}
