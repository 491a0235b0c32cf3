/*
 * A ModernUI link tagged with the access profile that TitleLinks.Build compares against when
 * filtering title links.
 */
using Dominio.PermissaoAcesso.Enums;
using FirstFloor.ModernUI.Presentation;

namespace Cyriren.Links
{
    public class LinkAccessControl : Link
    {
        public LinkAccessControl(PerfilAcesso perfilAcesso = PerfilAcesso.Nenhum)
        {
            PerfilAcesso = perfilAcesso;
        }

        public PerfilAcesso PerfilAcesso { get; }
    }
}
