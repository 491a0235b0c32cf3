/*
 * Checks that a refused activation refresh returns null, leaves the activation as the repository
 * holds it and saves nothing. A single in-memory class serves as both repositories; it returns
 * whatever Ativacao currently holds and records each activation passed to Salvar.
 */
using System;
using System.Collections.Generic;
using Cyriren.Helpers;
using Dominio.Ativacao.Entidades;
using Dominio.Ativacao.Repositorios;
using Dominio.Ativacao.RPCs;
using Dominio.Ativacao.Servicos;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Empresa.Repositorios;
using Xunit;

namespace Cyriren.Tests.Servidores
{
    // The licence refresh against the stand-in (stubs/ServidorLicenca), which always refuses.
    public class AtivacaoTests
    {
        [Fact]
        public void AtualizacaoRecusadaDeixaSemLicencaENadaGrava()
        {
            var vencida = new AtivacaoEntity { Id = FingerPrint.Id, DataExpiracao = DateTime.Today.AddDays(-1) };
            var repositorios = new Repositorios { Ativacao = vencida };
            var servico = new ServicoAtivacao(new RpcAtivacao(), repositorios, repositorios);

            using (new Servidor("ServidorLicenca", "AtivacaoServidorUrl"))
            {
                Assert.Null(servico.AtualizarDadosAtivacao());
                // Same proves the service returns the repository's own object, and clearing the
                // field then shows it asks the repository on every call instead of keeping a copy.
                Assert.Same(vencida, servico.ObterAtivacao());
                repositorios.Ativacao = null;
                Assert.Null(servico.ObterAtivacao());
            }

            // Checked after the server process has stopped: the refused refresh must never have
            // reached Salvar.
            Assert.Empty(repositorios.Salvas);
        }

        private class Repositorios : IRepositorioAtivacao, IRepositorioEmpresa
        {
            public AtivacaoEntity Ativacao;
            public readonly List<AtivacaoEntity> Salvas = new List<AtivacaoEntity>();

            public AtivacaoEntity ObterAtivacao() => Ativacao;

            public void Salvar(AtivacaoEntity entity) => Salvas.Add(entity);

            public EmpresaEntity ObterEmpresa() => new EmpresaEntity { Nome = "Restaurante" };

            public void Salvar(EmpresaEntity entity) { }
        }
    }
}
