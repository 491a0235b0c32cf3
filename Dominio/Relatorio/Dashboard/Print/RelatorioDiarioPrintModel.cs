/*
 * Builds the figures of a daily print report from one company, one date and a list of weighings.
 * Every figure is computed anew on each read from the held list, so changes to that list after
 * construction show up in later reads. The list must not be null, since every figure reads it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Relatorio.Dashboard.Print
{
    public class RelatorioDiarioPrintModel
    {
        private readonly List<PesagemEntity> _pesagens;

        public RelatorioDiarioPrintModel(EmpresaEntity empresa, DateTime data, List<PesagemEntity> pesagens)
        {
            _pesagens = pesagens;
            Empresa = empresa;
            Data = data;
        }

        public EmpresaEntity Empresa { get; }

        public DateTime Data { get; }

        /// <summary>
        /// Read anew each time, so it gives the moment of reading, not of construction.
        /// </summary>
        public DateTime DataImpressao => DateTime.Now;

        public int ComandasEmitidas => _pesagens.Count;

        /// <summary>
        /// DefaultIfEmpty(0) makes Sum, Average, Min and Max give 0 for an empty list; Average, Min
        /// and Max would otherwise throw on an empty sequence.
        /// </summary>
        public decimal PesoTotal => _pesagens.Select(p => p.PesoAferido).DefaultIfEmpty(decimal.Zero).Sum();

        public decimal Faturamento => _pesagens.Select(p => p.Total).DefaultIfEmpty(decimal.Zero).Sum();

        public int QuantidadeAVontade => _pesagens.Count(p => p.PesoAferido != p.Quantidade);

        /// <summary>
        /// Averages only the weighings whose PesoAferido differs from Quantidade; when there are
        /// none the result is 0.
        /// </summary>
        public decimal PesoMedioAVontade => _pesagens.Where(p => p.PesoAferido != p.Quantidade).Select(p => p.PesoAferido).DefaultIfEmpty(decimal.Zero).Average();

        public decimal TicketMedio => _pesagens.Select(p => p.Total).DefaultIfEmpty(decimal.Zero).Average();

        /// <summary>
        /// Weights of 0.4 and 0.6 give 0.5.
        /// </summary>
        public decimal PratoMedio => _pesagens.Select(p => p.PesoAferido).DefaultIfEmpty(decimal.Zero).Average();

        public decimal PrecoMedio => _pesagens.Select(p => p.ValorUnitario).DefaultIfEmpty(decimal.Zero).Average();

        public decimal PratoMaisLeve => _pesagens.Select(p => p.PesoAferido).DefaultIfEmpty(decimal.Zero).Min();

        public decimal PratoMaisPesado => _pesagens.Select(p => p.PesoAferido).DefaultIfEmpty(decimal.Zero).Max();
    }
}
