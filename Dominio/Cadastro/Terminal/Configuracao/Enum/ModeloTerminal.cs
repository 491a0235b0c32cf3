namespace Dominio.Cadastro.Terminal.Configuracao.Enum
{
    // Um modelo de tela do terminal de pesagem para cada imagem de Dominio.Resources.Terminais.
    public enum ModeloTerminal
    {
        Terminal01,
        Terminal02,
        Terminal03,
        Terminal04,
        Terminal05,
        Terminal06
    }
}
