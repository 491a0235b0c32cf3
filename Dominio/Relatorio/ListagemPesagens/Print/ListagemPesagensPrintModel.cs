/*
 * Holds the period and weighing entries for the printed listing. The Itens setter recomputes the
 * totals of measured weight and revenue on each assignment, and a null list counts as empty for
 * these sums.
 */
using Dominio.Operacional.Pesagem.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Relatorio.ListagemPesagens.Print
{
    public class ListagemPesagensPrintModel
    {
        private List<PesagemEntity> _itens;

        public ListagemPesagensPrintModel(DateTime inicio, DateTime fim, List<PesagemEntity> itens)
        {
            Inicio = inicio;
            Fim = fim;
            Itens = itens;
        }

        public DateTime Inicio { get; }
        public DateTime Fim { get; }

        public List<PesagemEntity> Itens
        {
            get => _itens;
            set
            {
                _itens = value;

                PesoTotalAferido = 0M;
                FaturamentoTotal = 0M;

                foreach (PesagemEntity item in value ?? new List<PesagemEntity>())
                {
                    PesoTotalAferido += item.PesoAferido;
                    FaturamentoTotal += item.Total;
                }
            }
        }

        /// <summary>
        /// Counts the stored list directly, so unlike the sums it needs Itens to be non-null.
        /// </summary>
        public int QuantidadeComandasEmitidas => Itens.Count;
        public decimal PesoTotalAferido { get; private set; }
        public decimal FaturamentoTotal { get; private set; }
        /// <summary>
        /// Reads the clock on every access rather than keeping the creation time.
        /// </summary>
        public DateTime DataImpressao => DateTime.Now;
    }
}
