/*
 * Ticket numbering: one running sequence, or restarting every day.
 */
namespace Dominio.Cadastro.Comanda.Configuracao.Enum
{
    public enum TipoNumeracao
    {
        Sequencial,
        ZeraTodoDia
    }
}
