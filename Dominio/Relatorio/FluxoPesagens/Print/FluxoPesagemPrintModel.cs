/*
 * Carries a weighing-flow report for printing: its period, its rows of any FluxoPesagemBaseModel
 * subtype, and totals over those rows. The totals are computed only in the Itens setter, which the
 * constructor goes through. Adding to or editing the list afterwards leaves them stale until Itens
 * is assigned again.
 */
using Dominio.Relatorio.FluxoPesagens.Base;
using System;
using System.Collections.Generic;

namespace Dominio.Relatorio.FluxoPesagens.Print
{
    public class FluxoPesagemPrintModel<T> where T : FluxoPesagemBaseModel
    {
        private List<T> _itens;

        public FluxoPesagemPrintModel(DateTime inicio, DateTime fim, List<T> itens)
        {
            Inicio = inicio;
            Fim = fim;
            Itens = itens;
        }

        public DateTime Inicio { get; }
        public DateTime Fim { get; }

        public List<T> Itens
        {
            get => _itens;
            set
            {
                _itens = value;

                // The totals are cleared first, so a null or empty list yields zeros rather than
                // the values from a previous assignment.
                MediaComandasTotal = 0;
                PesoMedioComandasTotal = 0;
                FaturamentoMedioComandasTotal = 0;

                if (_itens == null || _itens.Count == 0)
                    return;

                foreach (T item in _itens)
                {
                    MediaComandasTotal += item.QuantidadeMediaComandasEmitidas;
                    PesoMedioComandasTotal += item.PesoMedioAferidoPorComanda;
                    FaturamentoMedioComandasTotal += item.FaturamentoMedioPorComanda;
                }
            }
        }

        public DateTime DataImpressao => DateTime.Now;
        public int MediaComandasTotal { get; private set; }
        public decimal PesoMedioComandasTotal { get; private set; }
        public decimal FaturamentoMedioComandasTotal { get; private set; }
    }
}
