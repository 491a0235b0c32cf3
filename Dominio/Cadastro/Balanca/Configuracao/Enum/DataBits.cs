namespace Dominio.Cadastro.Balanca.Configuracao.Enum
{
    // O valor é a quantidade de bits.
    public enum DataBits
    {
        Cinco = 5,
        Seis = 6,
        Sete = 7,
        Oito = 8
    }
}
