/*
 * Holds the period and rows of the printed sales-by-price report. Each total is summed from Itens
 * on every read, so it follows later changes to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Relatorio.VendaPorPreco.Models;

namespace Dominio.Relatorio.VendaPorPreco.Print
{
    public class VendaPorPrecoPrintModel
    {
        public VendaPorPrecoPrintModel(DateTime inicio, DateTime fim, List<VendaPorPrecoModel> itens)
        {
            Inicio = inicio;
            Fim = fim;
            Itens = itens;
        }

        public DateTime Inicio { get; }
        public DateTime Fim { get; }

        public List<VendaPorPrecoModel> Itens { get; set; }
        /// <summary>
        /// An empty list sums to zero, while a null Itens would make these totals throw.
        /// </summary>
        public int NumeroComandas => Itens.Select(s => s.NumeroComandas).DefaultIfEmpty(0).Sum();
        public decimal PesoAferido => Itens.Select(s => s.PesoAferido).DefaultIfEmpty(0).Sum();
        public decimal Quantidade => Itens.Select(s => s.Quantidade).DefaultIfEmpty(0).Sum();
        public decimal Total => Itens.Select(s => s.Total).DefaultIfEmpty(0).Sum();
        public DateTime DataImpressao => DateTime.Now;
    }
}
