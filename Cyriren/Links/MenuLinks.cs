/*
 * Holds the complete main menu as one static collection of groups, each tagged with an access
 * profile. Build returns a new collection holding only the groups whose profile is not above the
 * given one. It keeps their order and reuses the same group instances rather than copies.
 * Filtering works at group level only: the links inside a group are plain Link objects and carry
 * no profile. A group that passes shows all of its links.
 */
namespace Cyriren.Links
{
    using Dominio.PermissaoAcesso.Enums;
    using FirstFloor.ModernUI.Presentation;
    using System;
    using System.Linq;

    public static class MenuLinks
    {
        /// <summary>
        /// Every entry must be a LinkGroupAccessControl. Build calls Cast on the whole collection,
        /// and Cast throws InvalidCastException on a plain LinkGroup. This collection is also shown
        /// as-is when access control is off.
        /// </summary>
        public static readonly LinkGroupCollection Links = new LinkGroupCollection
        {
            new LinkGroupAccessControl(PerfilAcesso.Nenhum)
            {
                // Terminal and Home are tagged Nenhum, so they pass the filter for every profile.
                DisplayName = "Terminal",
                Links =
                {
                    new Link {DisplayName = "Terminal de pesagem", Source = new Uri("/Application/Operacional/Terminal/View/TerminalView.xaml", UriKind.Relative)},
                }
            },
            new LinkGroupAccessControl(PerfilAcesso.Nenhum)
            {
                DisplayName = "Home",
                Links =
                {
                    new Link {DisplayName = "Início", Source = new Uri("/Pages/Home.xaml", UriKind.Relative)}
                }
            },
            new LinkGroupAccessControl(PerfilAcesso.Administrador)
            {
                DisplayName = "Cadastros",
                Links =
                {
                    new Link {DisplayName = "Preços", Source = new Uri("/Application/Cadastro/Preco/View/PrecoView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Empresa", Source = new Uri("/Application/Cadastro/Empresa/View/EmpresaEditarView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Frases", Source = new Uri("/Application/Cadastro/Frase/View/FraseView.xaml", UriKind.Relative)},
                }
            },
            new LinkGroupAccessControl(PerfilAcesso.Administrador)
            {
                DisplayName = "Comanda",
                Links =
                {
                    new Link {DisplayName = "Configurações gerais", Source = new Uri("/Application/Cadastro/Comanda/Configuracao/View/ConfiguracaoComandaEditarView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Complementos", Source = new Uri("/Application/Cadastro/Comanda/Complemento/View/ComplementoComandaView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Modelos", Source = new Uri("/Application/Cadastro/Comanda/Modelo/View/ModeloComandaView.xaml", UriKind.Relative)},
                }
            },
            new LinkGroupAccessControl(PerfilAcesso.Administrador)
            {
                DisplayName = "Configurações",
                Links =
                {
                    new Link {DisplayName = "Balança", Source = new Uri("/Application/Cadastro/Balanca/Configuracao/View/ConfiguracaoBalancaEditarView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Impressora", Source = new Uri("/Application/Cadastro/Impressora/Configuracao/View/ConfiguracaoImpressoraEditarView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Aparência", Source = new Uri("/Application/Cadastro/Aparencia/View/ConfiguracaoAparenciaView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Terminal", Source = new Uri("/Application/Cadastro/Terminal/Configuracao/View/ConfiguracaoTerminalEditarView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Geral", Source = new Uri("/Application/Configuracoes/Configuracoes/View/ConfiguracoesView.xaml", UriKind.Relative)},
                }
            },
            new LinkGroupAccessControl(PerfilAcesso.Desenvolvedor)
            {
                DisplayName = "Integrações",
                Links =
                {
                    new Link {DisplayName = "Menew", Source = new Uri("/Application/Integracoes/Menew/View/ConfiguracaoMenewEditarView.xaml", UriKind.Relative)},
                }
            },
            new LinkGroupAccessControl(PerfilAcesso.Desenvolvedor)
            {
                DisplayName = "Relatórios",
                Links =
                {
                    new Link {DisplayName = "Dashboards", Source = new Uri("/Application/Relatorio/Dashboard/View/Dashboard.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Faturamento", Source = new Uri("/Application/Relatorio/Faturamento/View/FaturamentoView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Fluxo de Pesagens", Source = new Uri("/Pages/Relatorios/FluxoPesagens.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Vendas por preço", Source = new Uri("/Application/Relatorio/VendaPorPreco/View/VendaPorPrecoView.xaml", UriKind.Relative)},
                    new Link {DisplayName = "Listagem das Pesagens", Source = new Uri("/Application/Relatorio/ListagemPesagens/View/ListagemPesagensView.xaml", UriKind.Relative)},
                }
            }
        };

        /// <summary>
        /// A new collection is built on each call, so the static Links collection itself is never
        /// changed by filtering.
        /// </summary>
        public static LinkGroupCollection Build(PerfilAcesso perfilAcesso)
        {
            var linkGroupCollection = new LinkGroupCollection();

            // The comparison uses the enum's underlying values. Suppose Administrador's value lies
            // between Nenhum and Desenvolvedor. Then passing Administrador keeps Terminal, Home,
            // Cadastros, Comanda and Configurações, and drops Integrações and Relatórios. Passing
            // Desenvolvedor keeps all seven groups.
            foreach(LinkGroupAccessControl groupLinks in Links.Cast<LinkGroupAccessControl>().Where(w=> w.PerfilAcesso <= perfilAcesso))
                linkGroupCollection.Add(groupLinks);

            return linkGroupCollection;
        }
    }
}
