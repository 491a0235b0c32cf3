/*
 * Keeps the weighing-flow query's date range as whole days, in order, and raises a change
 * notification for each bound property.
 */
using System;
using Cyriren.Wpf.Notification;

namespace Dominio.Relatorio.FluxoPesagens.QueryCommands
{
    public class FluxoPesagensQueryCommand : NotifyPropertyChanged
    {
        private DateTime _fim;
        private DateTime _inicio;

        public FluxoPesagensQueryCommand()
        {
            // Defaults to the current month: Inicio is the 1st at midnight, and one month minus
            // one second later gives the last day at 23:59:59.
            Inicio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            Fim = Inicio.AddMonths(1).AddSeconds(-1);
        }

        public DateTime Inicio
        {
            get => _inicio;
            set
            {
                // An Inicio after Fim pulls Fim along with it, so Inicio is never later than Fim.
                if (value.Date > Fim.Date)
                    Fim = value;

                _inicio = value.Date;
                OnPropertyChanged(nameof(Inicio));
            }
        }

        public DateTime Fim
        {
            get => _fim;
            set
            {
                if (value.Date < Inicio.Date)
                    Inicio = value;

                _fim = value.Date.AddDays(1).AddSeconds(-1);
                OnPropertyChanged(nameof(Fim));
            }
        }
    }
}
