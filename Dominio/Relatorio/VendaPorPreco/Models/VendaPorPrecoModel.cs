/*
 * One row of the sales-by-price report: a description with its comanda count, measured weight,
 * quantity and total.
 */
namespace Dominio.Relatorio.VendaPorPreco.Models
{
    public class VendaPorPrecoModel
    {
        public string Descricao { get; set; }
        public int NumeroComandas { get; set; }
        public decimal PesoAferido { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Total { get; set; }
    }
}
