/*
 * Holds the header and totals of a billing print report. The grouping type is kept as its enum
 * description text, and every assignment to Itens, in the constructor or later, recomputes the
 * three totals from the rows.
 */
using System;
using System.Collections.Generic;
using Dominio.Relatorio.Faturamento.Enums;
using Dominio.Relatorio.Faturamento.Models;
using Cyriren.Legacy.EnumExtensions;

namespace Dominio.Relatorio.Faturamento.Print
{
    public class FaturamentoPrintModel
    {
        private List<FaturamentoModel> _itens;

        public FaturamentoPrintModel(TipoAgrupamento tipoAgrupamento, DateTime inicio, DateTime fim, List<FaturamentoModel> itens)
        {
            TipoAgrupamento = tipoAgrupamento.Description();
            Inicio = inicio;
            Fim = fim;
            Itens = itens;
        }

        public string TipoAgrupamento { get; }

        public DateTime Inicio { get; }

        public DateTime Fim { get; }

        public List<FaturamentoModel> Itens
        {
            get { return _itens; }
            // Totals are reset before summing so a reassignment does not add onto earlier sums; a
            // null or empty list leaves them at zero. Sums are taken at assignment, so later edits
            // to the rows are not reflected.
            set
            {
                _itens = value;
                QuantidadeComandasEmitidas = 0;
                PesoTotalAferido = decimal.Zero;
                FaturamentoTotal = decimal.Zero;
                if (_itens == null || _itens.Count == 0)
                {
                    return;
                }

                foreach (var item in _itens)
                {
                    QuantidadeComandasEmitidas += item.QuantidadeComandasEmitidas;
                    PesoTotalAferido += item.PesoTotalAferido;
                    FaturamentoTotal += item.FaturamentoTotal;
                }
            }
        }

        public int QuantidadeComandasEmitidas { get; private set; }

        public decimal PesoTotalAferido { get; private set; }

        public decimal FaturamentoTotal { get; private set; }

        /// <summary>
        /// Evaluated on each read, giving the current time.
        /// </summary>
        public DateTime DataImpressao => DateTime.Now;
    }
}
