/*
 * Query contract that returns the weighing flow for one FluxoPesagensQueryCommand in two
 * breakdowns, by hour and by day of the week, each as its own model list.
 */
using System.Collections.Generic;
using Dominio.Relatorio.FluxoPesagens.Models;
using Dominio.Relatorio.FluxoPesagens.QueryCommands;

namespace Dominio.Relatorio.FluxoPesagens.Repositorios
{
    public interface IRepositorioFluxoPesagens
    {
        List<FluxoPesagensPorHoraModel> ObterFluxoPesagensPorHora(FluxoPesagensQueryCommand queryCommand);

        List<FluxoPesagensPorDiaSemanaModel> ObterFluxoPesagensPorDiaSemana(FluxoPesagensQueryCommand queryCommand);
    }
}
