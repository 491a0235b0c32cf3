/*
 * Allowed baud rates for the scale link. Each step doubles, except 57600, which is 1.5 × 38400.
 */
namespace Dominio.Cadastro.Balanca.Configuracao.Enum
{
    // O valor é a taxa em bauds.
    public enum TaxaTransmissao
    {
        MilDuzentos = 1200,
        DoisMilQuatrocentos = 2400,
        QuatroMilOitocentos = 4800,
        NoveMilSeiscentos = 9600,
        DezenoveMilDuzentos = 19200,
        TrintaOitoMilQuatrocentos = 38400,
        CinquentaSeteMilSeiscentos = 57600,
        CentoQuinzeMilDuzentos = 115200
    }
}
