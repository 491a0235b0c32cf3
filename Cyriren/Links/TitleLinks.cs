/*
 * Builds the title-bar links. Build first filters the static list by profile with the same "not
 * above" rule as MenuLinks. It then appends a user label and a Logout link when a profile is
 * given, or a single "Trocar usuário" link for Nenhum.
 */
namespace Cyriren.Links
{
    using Dominio.PermissaoAcesso.Enums;
    using FirstFloor.ModernUI.Presentation;
    using Legacy.EnumExtensions;
    using System;
    using System.Configuration;
    using System.Linq;

    public static class TitleLinks
    {
        public static readonly LinkCollection Links = new LinkCollection
        {
            new LinkAccessControl(PerfilAcesso.Desenvolvedor) {DisplayName = "Segurança", Source = new Uri("/Application/PermissaoAcesso/View/PermissaoAcessoEditarView.xaml", UriKind.Relative)},
            new LinkAccessControl(PerfilAcesso.Desenvolvedor) {DisplayName = "Licença", Source = new Uri("/Application/Ativacao/View/AtivacaoView.xaml", UriKind.Relative)},
            new LinkAccessControl(PerfilAcesso.Nenhum) {DisplayName = $"build: {ConfigurationManager.AppSettings["BuildVersion"]}"}
        };

        public static LinkCollection Build(PerfilAcesso perfilAcesso)
        {
            var titleLinks = new LinkCollection(Links.Cast<LinkAccessControl>().Where(w => w.PerfilAcesso <= perfilAcesso));

            if (perfilAcesso != PerfilAcesso.Nenhum)
                titleLinks.Add(new Link { DisplayName = $"Usuário: {perfilAcesso.Description()}", Source = new Uri("/Application/Home/Header/TrocarUsuarioView.xaml", UriKind.Relative) });

            // Example: with Nenhum the result is the entries not above Nenhum, such as the build
            // label, followed by "Trocar usuário". With any other profile it is the filtered
            // entries, then "Usuário:" with the profile's description, then Logout.
            titleLinks.Add(perfilAcesso != PerfilAcesso.Nenhum
                ? new Link { DisplayName = "Logout", Source = new Uri("/Application/Home/Header/LogoutView.xaml", UriKind.Relative)}
                : new Link { DisplayName = "Trocar usuário", Source = new Uri("/Application/Home/Header/TrocarUsuarioView.xaml", UriKind.Relative) });

            return titleLinks;
        }
    }
}
