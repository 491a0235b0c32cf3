/*
 * One month of the revenue ranking shown on the dashboard tile: its place in the ranking (1 for the highest
 * revenue, as the repository orders them), the month, its figures and its share of the ranked months' revenue.
 */
using System.Collections.Generic;
using System.Linq;
using Dominio.Relatorio.Faturamento.Models;

namespace Cyriren.Application.Relatorio.Dashboard.Tiles.Models
{
    public class RankingModel
    {
        public RankingModel(IEnumerable<FaturamentoModel> itens, FaturamentoModel item)
        {
            var ranking = itens.ToList();
            var total = ranking.Sum(s => s.FaturamentoTotal);

            Posicao = ranking.IndexOf(item) + 1;
            Periodo = item.Periodo;
            QuantidadeComandasEmitidas = item.QuantidadeComandasEmitidas;
            PesoTotalAferido = item.PesoTotalAferido;
            FaturamentoTotal = item.FaturamentoTotal;
            Percentual = total != 0 ? item.FaturamentoTotal / total * 100 : 0;
        }

        public int Posicao { get; }

        public string Periodo { get; }

        public int QuantidadeComandasEmitidas { get; }

        public decimal PesoTotalAferido { get; }

        public decimal FaturamentoTotal { get; }

        public decimal Percentual { get; }
    }
}
