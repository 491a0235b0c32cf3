namespace Dominio.Cadastro.Terminal.Configuracao.Enum
{
    // Cada voz tem os áudios Voz{nome}Pesagem e Voz{nome}Final em Dominio.Resources.Audios.
    public enum Voz
    {
        Feminina01,
        Feminina02,
        Feminina03,
        Masculina01,
        Masculina02,
        Masculina03
    }
}
