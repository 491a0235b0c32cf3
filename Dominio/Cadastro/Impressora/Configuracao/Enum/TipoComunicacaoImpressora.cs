/*
 * Connection types selectable for the printer, implicitly numbered 0 to 4.
 */
namespace Dominio.Cadastro.Impressora.Configuracao.Enum
{
    public enum TipoComunicacaoImpressora
    {
        Usb,
        Ethernet,
        Serial,
        Paralela,
        Impressora
    }
}
