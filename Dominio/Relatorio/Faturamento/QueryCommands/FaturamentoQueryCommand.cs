/*
 * Holds the filter of a billing query and raises a change notification whenever a field is set.
 * Inicio is kept at midnight and Fim at the last second of its day, and each setter pushes the
 * other bound so Inicio never falls on a later day than Fim.
 */
using System;
using Dominio.Relatorio.Faturamento.Enums;
using Cyriren.Wpf.Notification;

namespace Dominio.Relatorio.Faturamento.QueryCommands
{
    public class FaturamentoQueryCommand : NotifyPropertyChanged
    {
        private DateTime _fim;
        private DateTime _inicio;
        private TipoAgrupamento _tipoAgrupamento;

        public FaturamentoQueryCommand()
        {
            // Inicio is set first while Fim is still DateTime.MinValue, so its setter also moves
            // Fim to today before Fim receives its own value.
            Inicio = DateTime.Now.AddMonths(-1);
            Fim = DateTime.Now.AddDays(5);
        }

        public TipoAgrupamento TipoAgrupamento
        {
            get { return _tipoAgrupamento; }
            set
            {
                _tipoAgrupamento = value;
                OnPropertyChanged(nameof(TipoAgrupamento));
            }
        }

        public DateTime Inicio
        {
            get { return _inicio; }
            set
            {
                if (value.Date > Fim.Date)
                {
                    Fim = value;
                }

                _inicio = value.Date;
                OnPropertyChanged(nameof(Inicio));
            }
        }

        public DateTime Fim
        {
            get { return _fim; }
            set
            {
                if (value.Date < Inicio.Date)
                {
                    Inicio = value;
                }

                // A time of 10:30 becomes 23:59:59 of the same day, so the whole last day lies
                // inside the range.
                _fim = value.Date.AddDays(1).AddSeconds(-1);
                OnPropertyChanged(nameof(Fim));
            }
        }
    }
}
