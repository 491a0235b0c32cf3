/*
 * Loads and saves the machine's stored licence record.
 */
using Dominio.Ativacao.Entidades;

namespace Dominio.Ativacao.Repositorios
{
    public interface IRepositorioAtivacao
    {
        AtivacaoEntity ObterAtivacao();

        void Salvar(AtivacaoEntity entity);
    }
}
