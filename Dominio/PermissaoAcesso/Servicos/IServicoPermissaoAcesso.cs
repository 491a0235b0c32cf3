/*
 * Service contract for saving the access permission settings entity.
 */
using Dominio.PermissaoAcesso.Entidades;

namespace Dominio.PermissaoAcesso.Servicos
{
    public interface IServicoPermissaoAcesso
    {
        void Salvar(PermissaoAcessoEntity entity);
    }
}
