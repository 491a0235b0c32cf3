/*
 * Saves a weighing through its service, and a comanda numbering update through the configuration
 * service, each committed in one context, then reads them back in fresh contexts. The weighing
 * test also checks the date-range query on both sides of the date and that deleting removes the
 * record.
 */
using System;
using Dominio.Cadastro.Comanda.Configuracao.Servicos;
using Dominio.Cadastro.Comanda.Configuracao.Validators;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Validators;
using Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.EntityFramework.Operacional.Pesagem.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Servicos;
using Dominio.Operacional.Pesagem.Validators;
using Xunit;

namespace Cyriren.Tests.Persistencia
{
    [Collection("Persistencia")]
    public class PesagemPersistenciaTestes
    {
        [Fact]
        public void Pesagem_SalvaListadaNoPeriodoEExcluida()
        {
            var pesagem = new PesagemEntity { Data = new DateTime(2002, 3, 4, 12, 0, 0), Numero = 7, Descricao = "Refeição", ValorUnitario = 50m, PesoAferido = 0.5m, Quantidade = 0.5m };
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                new ServicoPesagem(new PesagemEntityValidator(), new RepositorioPesagemEntityFramework(contexto)).Salvar(pesagem);
                contexto.Commit();
            }

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var repositorio = new RepositorioPesagemEntityFramework(contexto);
                // A range from midnight to 23:59:59 of that day catches the 12:00 weighing.
                var lida = Assert.Single(repositorio.ObterPesagens(new DateTime(2002, 3, 4), new DateTime(2002, 3, 4, 23, 59, 59)));
                // Total comes back as 25, which is ValorUnitario 50 times 0.5; PesoAferido and
                // Quantidade are both 0.5 here.
                Assert.Equal((pesagem.Id, 7, 25m), (lida.Id, lida.Numero, lida.Total));
                // A range starting the next day leaves the weighing out.
                Assert.Empty(repositorio.ObterPesagens(new DateTime(2002, 3, 5), new DateTime(2002, 3, 31)));

                repositorio.Excluir(pesagem.Id);
                contexto.Commit();
            }

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                // An empty result over all of 2002 also requires that no other weighing from that
                // year is in the shared database.
                Assert.Empty(new RepositorioPesagemEntityFramework(contexto).ObterPesagens(new DateTime(2002, 1, 1), new DateTime(2002, 12, 31)));
            }
        }

        [Fact]
        public void AtualizarNumeracaoComanda_GravaProximoNumeroEDataDaUltima()
        {
            var data = new DateTime(2003, 5, 6, 13, 14, 15);
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                new ServicoConfiguracaoComanda(new ConfiguracaoComandaEntityValidator(new ProdutoAdicionalComandaEntityValidator()), new RepositorioConfiguracaoComandaEntityFramework(contexto))
                    .AtualizarNumeracaoComanda(42, data);
                contexto.Commit();
            }

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var configuracao = new RepositorioConfiguracaoComandaEntityFramework(contexto).ObterConfiguracaoComanda();
                // The date comes back to the second, 13:14:15; DataUltimaComanda is nullable,
                // hence the .Value.
                Assert.Equal((42, data), (configuracao.NumeroProximaComanda, configuracao.DataUltimaComanda.Value));
            }
        }
    }
}
