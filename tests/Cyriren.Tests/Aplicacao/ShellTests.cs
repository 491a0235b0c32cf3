/*
 * Checks what each access profile reaches in the shell, and how saved passwords map back to
 * profiles. The menu and title-link theories call the static Build methods with a profile and
 * compare the DisplayName sequence joined by "|", so both the set and the order of the entries
 * must match. The password theory writes a permission through one container and commits it. It
 * then reads the permission through a second container and authenticates against that stored
 * record.
 */
using System;
using System.Linq;
using Cyriren.Application.Home.Header.Models;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Links;
using Cyriren.Tests.Persistencia;
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Enums;
using Dominio.PermissaoAcesso.Repositorios;
using Dominio.PermissaoAcesso.Servicos;
using Xunit;

namespace Cyriren.Tests.Aplicacao
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel with each other, so this class does not
    /// write the shared test database while other Persistencia tests are using it.
    /// </summary>
    [Collection("Persistencia")]
    public class ShellTests
    {
        // the test database folder (|DataDirectory|) is set before the container opens the database
        static ShellTests() => Assert.NotNull(BancoDeDadosTeste.Pasta);

        [Theory]
        [InlineData(PerfilAcesso.Nenhum, "Terminal|Home")]
        [InlineData(PerfilAcesso.Vendedor, "Terminal|Home")]
        [InlineData(PerfilAcesso.Administrador, "Terminal|Home|Cadastros|Comanda|Configurações")]
        [InlineData(PerfilAcesso.Desenvolvedor, "Terminal|Home|Cadastros|Comanda|Configurações|Integrações|Relatórios")]
        public void Menu_MostraOsGruposQueOPerfilAlcanca(PerfilAcesso perfil, string grupos)
        {
            Assert.Equal(grupos, string.Join("|", MenuLinks.Build(perfil).Select(s => s.DisplayName)));
        }

        [Theory]
        [InlineData(PerfilAcesso.Nenhum, "Trocar usuário")]
        [InlineData(PerfilAcesso.Administrador, "Usuário: Administrador|Logout")]
        [InlineData(PerfilAcesso.Desenvolvedor, "Segurança|Licença|Usuário: Desenvolvedor|Logout")]
        public void TitleLinks_MostraAsPaginasDoPerfil(PerfilAcesso perfil, string links)
        {
            // the build label has no page
            Assert.Equal(links, string.Join("|", TitleLinks.Build(perfil).Where(w => w.Source != null).Select(s => s.DisplayName)));
        }

        /// <summary>
        /// "admin1" is the saved admin password and opens Desenvolvedor, "gerente2" is the saved
        /// manager password and opens Administrador, and any other password yields null.
        /// </summary>
        [Theory]
        [InlineData("admin1", PerfilAcesso.Desenvolvedor)]
        [InlineData("gerente2", PerfilAcesso.Administrador)]
        [InlineData("outra", null)]
        public void TrocarUsuario_SenhaAbreOPerfilDaPermissaoGravada(string senha, PerfilAcesso? perfil)
        {
            // the program's container, as the Segurança screen saves and the Trocar usuário screen reads
            using (var container = AppContainerFactory.New())
            {
                // Reuses the Id of the stored record so that Salvar overwrites it, and takes a new
                // Guid when that Id is Guid.Empty.
                var id = container.Resolve<IRepositorioPermissaoAcesso>().ObterPermissaoAcesso().Id;
                container.Resolve<IServicoPermissaoAcesso>().Salvar(new PermissaoAcessoEntity
                {
                    Id = id == Guid.Empty ? Guid.NewGuid() : id,
                    UsarControleAcesso = true,
                    SenhaAdmin = "admin1",
                    ConfirmacaoSenhaAdmin = "admin1",
                    SenhaGerente = "gerente2",
                    ConfirmacaoSenhaGerente = "gerente2"
                });
                // Committed before the container is disposed, so the second container reads the
                // passwords from the database.
                container.Resolve<IUnitOfWork>().Commit();
            }

            using (var container = AppContainerFactory.New())
            {
                var permissaoAcesso = container.Resolve<IRepositorioPermissaoAcesso>().ObterPermissaoAcesso();
                Assert.Equal(perfil, TrocarUsuarioModel.Autenticar(permissaoAcesso, senha));
            }
        }
    }
}
