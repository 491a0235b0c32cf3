/*
 * Holds one billing row for a period: totals set from outside, and per-comanda averages derived
 * from them on each read.
 */
namespace Dominio.Relatorio.Faturamento.Models
{
    public class FaturamentoModel
    {
        public string Periodo { get; set; }

        public int QuantidadeComandasEmitidas { get; set; }

        public decimal PesoTotalAferido { get; set; }

        public decimal FaturamentoTotal { get; set; }

        /// <summary>
        /// 12.5 kg over 5 comandas gives 2.5; with zero comandas the result is 0 instead of a
        /// division error.
        /// </summary>
        public decimal PesoMedioAferido => QuantidadeComandasEmitidas != 0 ? PesoTotalAferido / QuantidadeComandasEmitidas : QuantidadeComandasEmitidas;

        public decimal FaturamentoMedio => QuantidadeComandasEmitidas != 0 ? FaturamentoTotal / QuantidadeComandasEmitidas : QuantidadeComandasEmitidas;
    }
}
