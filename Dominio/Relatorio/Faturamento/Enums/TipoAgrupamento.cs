/*
 * Grouping period of day, month or year; Description holds the displayed label, including the
 * accent in Mês.
 */
using System.ComponentModel;

namespace Dominio.Relatorio.Faturamento.Enums
{
    public enum TipoAgrupamento
    {
        [Description("Dia")] Dia,
        [Description("Mês")] Mes,
        [Description("Ano")] Ano
    }
}
