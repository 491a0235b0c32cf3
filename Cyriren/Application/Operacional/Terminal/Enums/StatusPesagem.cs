/*
 * Stage of the current weighing shown by the terminal: waiting for a plate, weight still settling,
 * and finished (slip emitted, waiting for the scale to return to zero).
 */
namespace Cyriren.Application.Operacional.Terminal.Enums
{
    public enum StatusPesagem
    {
        Aguardando,
        Estabilizando,
        Finalizado
    }
}
