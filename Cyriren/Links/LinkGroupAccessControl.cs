/*
 * A ModernUI link group tagged with the access profile that MenuLinks.Build compares against when
 * filtering menu groups.
 */
using Dominio.PermissaoAcesso.Enums;
using FirstFloor.ModernUI.Presentation;

namespace Cyriren.Links
{
    public class LinkGroupAccessControl : LinkGroup
    {
        public LinkGroupAccessControl(PerfilAcesso perfilAcesso = PerfilAcesso.Nenhum)
        {
            PerfilAcesso = perfilAcesso;
        }

        public PerfilAcesso PerfilAcesso { get; }
    }
}
