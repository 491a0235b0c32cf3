/*
 * Seeds a shared database with nine weighings and checks four report repositories against totals
 * worked out by hand. PesagensRelatorios runs once for the test class and saves every row through
 * ServicoPesagem. Each test then opens its own context to query. The 2001 rows drive the grouping,
 * hourly, weekday and per-description checks, and the current-year rows drive the month ranking.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Dominio.EntityFramework.Operacional.Pesagem.Repositorios;
using Dominio.EntityFramework.Relatorio.Faturamento.Repositorios;
using Dominio.EntityFramework.Relatorio.FluxoPesagens.Repositorios;
using Dominio.EntityFramework.Relatorio.ListagemPesagens.Repositorios;
using Dominio.EntityFramework.Relatorio.VendaPorPreco.Repositorios;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Servicos;
using Dominio.Operacional.Pesagem.Validators;
using Dominio.Relatorio.Faturamento.Enums;
using Dominio.Relatorio.Faturamento.QueryCommands;
using Dominio.Relatorio.FluxoPesagens.QueryCommands;
using Dominio.Relatorio.ListagemPesagens.QueryCommands;
using Dominio.Relatorio.VendaPorPreco.QueryCommands;
using Xunit;

namespace Cyriren.Tests.Persistencia
{
    // Weighings of 2001 (1 Jan and 5 Feb were Mondays) and of the current year's first four months.
    public class PesagensRelatorios
    {
        public PesagensRelatorios()
        {
            var ano = DateTime.Now.Year;
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var servico = new ServicoPesagem(new PesagemEntityValidator(), new RepositorioPesagemEntityFramework(contexto));
                // The expected totals below equal unit value times quantity, e.g. on 1 Jan 50×0.5
                // + 50×0.3 + 10×1 = 50; the 13:05 dessert has zero weight, so it adds to counts
                // and totals but not to weight.
                foreach (var (data, descricao, valor, peso, quantidade) in new[]
                {
                    (new DateTime(2001, 1, 1, 11, 10, 0), "Refeição", 50m, 0.5m, 0.5m),
                    (new DateTime(2001, 1, 1, 11, 40, 0), "Refeição", 50m, 0.3m, 0.3m),
                    (new DateTime(2001, 1, 1, 13, 5, 0), "Sobremesa", 10m, 0m, 1m),
                    (new DateTime(2001, 1, 2, 12, 0, 0), "Refeição", 50m, 0.4m, 0.4m),
                    (new DateTime(2001, 2, 5, 12, 30, 0), "Refeição", 50m, 0.2m, 0.2m),
                    (new DateTime(ano, 1, 10, 12, 0, 0), "Refeição", 10m, 1m, 1m),
                    (new DateTime(ano, 2, 10, 12, 0, 0), "Refeição", 40m, 1m, 1m),
                    (new DateTime(ano, 3, 10, 12, 0, 0), "Refeição", 20m, 1m, 1m),
                    (new DateTime(ano, 4, 10, 12, 0, 0), "Refeição", 30m, 1m, 1m),
                })
                {
                    servico.Salvar(new PesagemEntity { Data = data, Numero = 1, Descricao = descricao, ValorUnitario = valor, PesoAferido = peso, Quantidade = quantidade });
                }

                // The rows are committed before this context is disposed because each test reads
                // through a context of its own.
                contexto.Commit();
            }
        }
    }

    /// <summary>
    /// Sharing the Persistencia collection keeps these tests from running in parallel with the rest
    /// of that collection, which matters because they change the thread culture and read the shared
    /// database.
    /// </summary>
    [Collection("Persistencia")]
    public class RelatoriosPersistenciaTestes : IClassFixture<PesagensRelatorios>, IDisposable
    {
        /// <summary>
        /// Captured when xUnit builds the instance for a test, before the constructor body switches
        /// to pt-BR, so Dispose can restore it after that test; pt-BR gives the decimal commas,
        /// day/month/year dates and month names expected below.
        /// </summary>
        private readonly CultureInfo _cultura = Thread.CurrentThread.CurrentCulture;

        public RelatoriosPersistenciaTestes()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _cultura;
        }

        [Theory]
        [InlineData(TipoAgrupamento.Dia, "01/01/2001 3 0,8 50,00; 02/01/2001 1 0,4 20,00; 05/02/2001 1 0,2 10,00")]
        [InlineData(TipoAgrupamento.Mes, "01/2001 4 1,2 70,00; 02/2001 1 0,2 10,00")]
        [InlineData(TipoAgrupamento.Ano, "2001 5 1,4 80,00")]
        public void ObterFaturamento_AgrupaPorPeriodoESoma(TipoAgrupamento agrupamento, string esperado)
        {
            // With a range of 2001, Mes puts 1 and 2 Jan together as 01/2001 (3+1 weighings,
            // 0.8+0.4 weight, 50+20), and Ano folds all five 2001 rows into 80; the current-year
            // rows fall outside the range.
            var consulta = new FaturamentoQueryCommand { Inicio = new DateTime(2001, 1, 1), Fim = new DateTime(2001, 12, 31), TipoAgrupamento = agrupamento };
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var resultado = new RepositorioFaturamentoEntityFramework(contexto).ObterFaturamento(consulta);
                Assert.Equal(esperado, string.Join("; ", resultado.Select(m => $"{m.Periodo} {m.QuantidadeComandasEmitidas} {m.PesoTotalAferido:0.0} {m.FaturamentoTotal:0.00}")));
            }
        }

        [Fact]
        public void ObterRanking_TresMesesDoAnoComMaiorFaturamento()
        {
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                // No range is passed, and the expected list holds only if the ranking covers the
                // current year alone, since January 2001 totals 70 and would otherwise lead; of
                // that year's 10, 40, 20 and 30, January drops out.
                var resultado = new RepositorioFaturamentoEntityFramework(contexto).ObterRanking();
                Assert.Equal("Fevereiro 40,00; Abril 30,00; Março 20,00", string.Join("; ", resultado.Select(m => $"{m.Periodo} {m.FaturamentoTotal:0.00}")));
            }
        }

        [Fact]
        public void ObterFluxoPesagens_PorHoraEPorDiaDaSemana()
        {
            var consulta = new FluxoPesagensQueryCommand { Inicio = new DateTime(2001, 1, 1), Fim = new DateTime(2001, 2, 28) };
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var repositorio = new RepositorioFluxoPesagensEntityFramework(contexto);

                var porHora = repositorio.ObterFluxoPesagensPorHora(consulta);
                // Hours 9 to 15 all appear, with zeros where nothing was weighed;
                // QuantidadeDiasAvaliados counts distinct days, so 11h is one day with two
                // weighings and 12h is two days (2 Jan, 5 Feb).
                Assert.Equal("9 0 0 0,0 0,00; 10 0 0 0,0 0,00; 11 1 2 0,8 40,00; 12 2 2 0,6 30,00; 13 1 1 0,0 10,00; 14 0 0 0,0 0,00; 15 0 0 0,0 0,00",
                    string.Join("; ", porHora.Select(m => $"{m.Horario} {m.QuantidadeDiasAvaliados} {m.QuantidadeComandasEmitidas} {m.PesoTotalAferido:0.0} {m.FaturamentoTotal:0.00}")));

                var porDia = repositorio.ObterFluxoPesagensPorDiaSemana(consulta);
                // Weekdays follow DayOfWeek order from Sunday and print in English because enum
                // names are not localized; Monday covers 1 Jan and 5 Feb: two days, four
                // weighings, 50 + 10 = 60.
                Assert.Equal("Sunday 0 0; Monday 2 4; Tuesday 1 1; Wednesday 0 0; Thursday 0 0; Friday 0 0; Saturday 0 0",
                    string.Join("; ", porDia.Select(m => $"{m.DiaSemana} {m.QuantidadeDiasAvaliados} {m.QuantidadeComandasEmitidas}")));
                Assert.Equal(60m, porDia.Single(m => m.DiaSemana == DayOfWeek.Monday).FaturamentoTotal);
            }
        }

        [Fact]
        public void ObterVendaPorPreco_EListagem_NoPeriodo()
        {
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var vendas = new RepositorioVendaPorPrecoEntityFramework(contexto).ObterPesagens(new VendaPorPrecoQueryCommand { Inicio = new DateTime(2001, 1, 1), Fim = new DateTime(2001, 12, 31) });
                Assert.Equal("Refeição 4 1,4 1,4 70,00; Sobremesa 1 0,0 1,0 10,00",
                    string.Join("; ", vendas.Select(m => $"{m.Descricao} {m.NumeroComandas} {m.PesoAferido:0.0} {m.Quantidade:0.0} {m.Total:0.00}")));

                // Inicio and Fim are both 1 Jan at midnight, yet all three weighings of that day,
                // from 11:10 to 13:05, come back, so the end date counts as the whole day.
                var listagem = new RepositorioListagemPesagensEntityFramework(contexto).ObterPesagens(new ListagemPesagensQueryCommand { Inicio = new DateTime(2001, 1, 1), Fim = new DateTime(2001, 1, 1) });
                Assert.Equal(50m, listagem.Sum(p => p.Total));
                Assert.Equal(3, listagem.Count);
            }
        }
    }
}
