/*
 * Derives the port name handed to a print service from a printer configuration's communication
 * type.
 */
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Enum;

namespace Dominio.Cadastro.Impressora.Configuracao.Helpers
{
    public static class ConfiguracaoImpressoraHelper
    {
        public static string PortName(this ConfiguracaoImpressoraEntity configuracaoImpressora)
        {
            if (configuracaoImpressora == null)
            {
                return null;
            }

            // Usb yields the literal "USB", Ethernet yields the Ip value, and Serial, Paralela or
            // Impressora yield the Porta value. For example, a Serial configuration with Porta
            // "COM1" returns "COM1". Any other type, like a null configuration, gives null.
            switch (configuracaoImpressora.TipoComunicacaoImpressora)
            {
                case TipoComunicacaoImpressora.Usb:
                    return "USB";
                case TipoComunicacaoImpressora.Ethernet:
                    return configuracaoImpressora.Ip;
                case TipoComunicacaoImpressora.Serial:
                case TipoComunicacaoImpressora.Paralela:
                case TipoComunicacaoImpressora.Impressora:
                    return configuracaoImpressora.Porta;
                default:
                    return null;
            }
        }
    }
}
