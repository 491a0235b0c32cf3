/*
 * Day types selecting which price column applies; lookups fall back to Comum.
 */
namespace Dominio.Cadastro.Preco.Enum
{
    public enum TipoPreco
    {
        Comum,
        Especial,
        Especial2
    }
}
