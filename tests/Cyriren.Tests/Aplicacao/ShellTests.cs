using System;
using System.Linq;
using Cyriren.Application.Home.Header.Models;
using Cyriren.Links;
using Cyriren.Tests.Persistencia;
using Dominio.EntityFramework.PermisaoAcesso.Repositorios;
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Enums;
using Dominio.PermissaoAcesso.Servicos;
using Dominio.PermissaoAcesso.Validators;
using Xunit;

namespace Cyriren.Tests.Aplicacao
{
    [Collection("Persistencia")]
    public class ShellTests
    {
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

        [Theory]
        [InlineData("admin1", PerfilAcesso.Desenvolvedor)]
        [InlineData("gerente2", PerfilAcesso.Administrador)]
        [InlineData("outra", null)]
        public void TrocarUsuario_SenhaAbreOPerfilDaPermissaoGravada(string senha, PerfilAcesso? perfil)
        {
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var repositorio = new RepositorioPermissaoAcessoEntityFramework(contexto);
                var id = repositorio.ObterPermissaoAcesso().Id;
                new ServicoPermissaoAcesso(repositorio, new PermissaoAcessoEntityValidator()).Salvar(new PermissaoAcessoEntity
                {
                    Id = id == Guid.Empty ? Guid.NewGuid() : id,
                    UsarControleAcesso = true,
                    SenhaAdmin = "admin1",
                    ConfirmacaoSenhaAdmin = "admin1",
                    SenhaGerente = "gerente2",
                    ConfirmacaoSenhaGerente = "gerente2"
                });
                contexto.Commit();
            }

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var permissaoAcesso = new RepositorioPermissaoAcessoEntityFramework(contexto).ObterPermissaoAcesso();
                Assert.Equal(perfil, TrocarUsuarioModel.Autenticar(permissaoAcesso, senha));
            }
        }
    }
}
