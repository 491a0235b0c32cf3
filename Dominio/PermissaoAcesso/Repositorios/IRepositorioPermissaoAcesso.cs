/*
 * Storage contract for access permissions: reads them as a model and saves them as an entity.
 */
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Models;

namespace Dominio.PermissaoAcesso.Repositorios
{
    public interface IRepositorioPermissaoAcesso
    {
        PermissaoAcessoModel ObterPermissaoAcesso();

        void Salvar(PermissaoAcessoEntity entity);
    }
}
