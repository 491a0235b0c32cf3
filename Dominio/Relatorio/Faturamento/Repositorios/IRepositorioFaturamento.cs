/*
 * Query contract that returns FaturamentoModel rows, either filtered by a FaturamentoQueryCommand
 * or as a ranking that takes no filter argument.
 */
using System.Collections.Generic;
using Dominio.Relatorio.Faturamento.Models;
using Dominio.Relatorio.Faturamento.QueryCommands;

namespace Dominio.Relatorio.Faturamento.Repositorios
{
    public interface IRepositorioFaturamento
    {
        List<FaturamentoModel> ObterFaturamento(FaturamentoQueryCommand queryCommand);

        List<FaturamentoModel> ObterRanking();
    }
}
