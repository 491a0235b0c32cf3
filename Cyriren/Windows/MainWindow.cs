/*
 * Applies the stored accent colour and a fixed large font size before InitializeComponent, then
 * builds the menu. GerarMenu first assigns the full static title and menu link lists. It replaces
 * them with profile-filtered lists only when the stored access permission turns access control on.
 * A missing permission record falls back to a new PermissaoAcessoModel's flag. Each lookup opens
 * its own container and disposes it inside a using block.
 */
namespace Cyriren.Windows
{
    using Dominio.Configuracoes.Empresa.Models;
    using Dominio.PermissaoAcesso.Enums;
    using Dominio.PermissaoAcesso.Models;
    using Dominio.PermissaoAcesso.Repositorios;
    using FirstFloor.ModernUI.Presentation;
    using FirstFloor.ModernUI.Windows.Controls;
    using Helpers;
    using Links;
    using System.Windows;

    public partial class MainWindow : ModernWindow
    {
        public MainWindow()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var servicoParametro = container.Resolve<Dominio.Parametro.Servicos.IServicoParametro>();

                // The current company's default colour is passed as the fallback for the
                // "aparencia-aplicacao" key.
                var aparencia = servicoParametro.ObterPorChave("aparencia-aplicacao", ConfiguracaoEmpresaAtual.CorPadrao);

                AppearanceManager.Current.AccentColor = aparencia;
            }

            AppearanceManager.Current.FontSize = FirstFloor.ModernUI.Presentation.FontSize.Large;
            Application.Current.Resources["DefaultFontSize"] = 14d;
            Application.Current.Resources["FixedFontSize"] = 14.333;

            InitializeComponent();
            GerarMenu();
        }

        private static ConfiguracaoEmpresaModel ConfiguracaoEmpresaAtual =>
            ConfiguracaoEmpresaModel.ConfiguracaoEmpresaAtual;

        /// <summary>
        /// Called with the default Nenhum while control is on, only entries whose profile is not
        /// above Nenhum are shown.
        /// </summary>
        public void GerarMenu(PerfilAcesso perfilAcesso = PerfilAcesso.Nenhum)
        {
            // The unfiltered lists are assigned first, so with access control off every entry
            // stays visible.
            TitleLinks = Links.TitleLinks.Links;

            MenuLinkGroups = Links.MenuLinks.Links;

            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                IRepositorioPermissaoAcesso repositorioPermissaoAcesso =
                    container.Resolve<IRepositorioPermissaoAcesso>();

                var permissaoAcesso = repositorioPermissaoAcesso.ObterPermissaoAcesso();

                var usarControleAcesso = (permissaoAcesso ?? new PermissaoAcessoModel()).UsarControleAcesso;

                if (usarControleAcesso)
                    AplicarPermissaoAcesso(perfilAcesso);
            }
        }

        public void AplicarPermissaoAcesso(PerfilAcesso perfilAcesso)
        {
            TitleLinks = Links.TitleLinks.Build(perfilAcesso);
            MenuLinkGroups = Links.MenuLinks.Build(perfilAcesso);
        }
    }
}
