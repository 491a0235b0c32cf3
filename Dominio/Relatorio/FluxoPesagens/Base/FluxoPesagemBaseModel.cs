/*
 * Base of the weighing flow rows: totals set from outside plus averages per evaluated day and per
 * comanda computed on each read; subclasses supply the title.
 */
namespace Dominio.Relatorio.FluxoPesagens.Base
{
    public abstract class FluxoPesagemBaseModel
    {
        public abstract string Titulo { get; }

        public int QuantidadeDiasAvaliados { get; set; }

        public int QuantidadeComandasEmitidas { get; set; }

        public decimal PesoTotalAferido { get; set; }

        public decimal FaturamentoTotal { get; set; }

        /// <summary>
        /// Integer division truncates, so 17 comandas over 4 days gives 4. This and every other
        /// average returns 0 when its divisor is 0.
        /// </summary>
        public int QuantidadeMediaComandasEmitidas => QuantidadeDiasAvaliados != 0 ? QuantidadeComandasEmitidas / QuantidadeDiasAvaliados : QuantidadeDiasAvaliados;

        public decimal PesoMedioAferido => QuantidadeDiasAvaliados != 0 ? PesoTotalAferido / QuantidadeDiasAvaliados : QuantidadeDiasAvaliados;

        public decimal FaturamentoMedio => QuantidadeDiasAvaliados != 0 ? FaturamentoTotal / QuantidadeDiasAvaliados : QuantidadeDiasAvaliados;
        
        /// <summary>
        /// Divides by comandas rather than days: 30 kg over 60 comandas gives 0.5.
        /// </summary>
        public decimal PesoMedioAferidoPorComanda => QuantidadeComandasEmitidas != 0 ? PesoTotalAferido / QuantidadeComandasEmitidas : QuantidadeComandasEmitidas;
        
        public decimal FaturamentoMedioPorComanda => QuantidadeComandasEmitidas != 0 ? FaturamentoTotal / QuantidadeComandasEmitidas : QuantidadeComandasEmitidas;
    }
}
