/*
 * Gives the stored licence, or refreshes it and returns the result.
 */
using Dominio.Ativacao.Entidades;

namespace Dominio.Ativacao.Servicos
{
    public interface IServicoAtivacao
    {
        AtivacaoEntity ObterAtivacao();

        AtivacaoEntity AtualizarDadosAtivacao();
    }
}
