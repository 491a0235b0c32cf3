/*
 * Ways to connect to the scale; Serial is the only one.
 */
namespace Dominio.Cadastro.Balanca.Configuracao.Enum
{
    public enum TipoComunicacaoBalanca
    {
        Serial
    }
}
