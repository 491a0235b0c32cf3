/*
 * Flow row for one hour of the day; its title formats the hour as two digits, 7 giving 07:00.
 */
using Dominio.Relatorio.FluxoPesagens.Base;

namespace Dominio.Relatorio.FluxoPesagens.Models
{
    public class FluxoPesagensPorHoraModel : FluxoPesagemBaseModel
    {
        public int Horario { get; set; }

        public override string Titulo => $"{Horario:00}:00";

        public bool PorHora => true;
    }
}
