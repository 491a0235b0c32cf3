/*
 * Adds a weekday to the shared weighing-flow row and uses that weekday's DayName as the row title.
 */
using Dominio.Relatorio.FluxoPesagens.Base;
using System;
using Cyriren.Legacy.DayOfWeekExtensions;

namespace Dominio.Relatorio.FluxoPesagens.Models
{
    public class FluxoPesagensPorDiaSemanaModel : FluxoPesagemBaseModel
    {
        public DayOfWeek DiaSemana { get; set; }
        public override string Titulo => DiaSemana.DayName();
    }
}
