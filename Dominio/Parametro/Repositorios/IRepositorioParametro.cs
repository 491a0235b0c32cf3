/*
 * Storage contract for key-value parameters: read one by key with an optional default value, and
 * save one.
 */
using Dominio.Parametro.Entidades;

namespace Dominio.Parametro.Repositorios
{
    public interface IRepositorioParametro
    {
        ParametroEntity ObterPorChave(string chave, string valorPadrao = null);

        void Salvar(ParametroEntity entity);
    }
}
