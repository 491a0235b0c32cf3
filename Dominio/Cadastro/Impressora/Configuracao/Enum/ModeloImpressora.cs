/*
 * Printer models the printer configuration can select. Values are implicit from 0 in declaration
 * order, so inserting a member renumbers those after it.
 */
namespace Dominio.Cadastro.Impressora.Configuracao.Enum
{
    public enum ModeloImpressora
    {
        EpsonTmT20,
        EpsonItPo100100,
        EpsonItPo100200,
        EpsonItPo100300,
        DarumaDr800,
        DaruMntp76200,
        BematechMp2500Th,
        BematechMp4000Th,
        BematechMp4200Th,
        BematechMp202200,
        BixolonSrp350100,
        BixolonSrp350200,
        ElginI9,
        ElginVox,
        ElginK50100,
        HuyunV320100,
        Tanca,
        SwedaSi300
    }
}
