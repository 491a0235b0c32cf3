/*
 * Tests the reports in two forms: printed text rendered from the Relatorios templates, and Excel
 * sheets read back with NPOI. The data is fixed: two pesagens on one day of 0.4 and 0.6 kg at R$
 * 50, and fluxo models covering 2 days, 4 comandas, 2 kg and R$ 100. There is also one faturamento
 * row and one vendas row. Each print case renders a template with its model, splits the result
 * into a PrintCollection and looks for the expected fragments. Each sheet case exports, takes row
 * index 1, and checks one text cell and one numeric column.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Print;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Relatorio.Dashboard.Print;
using Dominio.Relatorio.Faturamento.Enums;
using Dominio.Relatorio.Faturamento.Excel;
using Dominio.Relatorio.Faturamento.Models;
using Dominio.Relatorio.Faturamento.Print;
using Dominio.Relatorio.FluxoPesagens.Excel;
using Dominio.Relatorio.FluxoPesagens.Models;
using Dominio.Relatorio.FluxoPesagens.Print;
using Dominio.Relatorio.ListagemPesagens.Excel;
using Dominio.Relatorio.ListagemPesagens.Print;
using Dominio.Relatorio.VendaPorPreco.Excel;
using Dominio.Relatorio.VendaPorPreco.Models;
using Dominio.Relatorio.VendaPorPreco.Print;
using Dominio.Resources;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    public class RelatoriosTests
    {
        /// <summary>
        /// A fixed day, so the formatted date in the daily report can be asserted.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(2024, 3, 8);

        /// <summary>
        /// Totals: 2 comandas, 1 kg and R$ 50 (0.4 × 50 = 20 plus 0.6 × 50 = 30). A new list is
        /// built on each call.
        /// </summary>
        private static List<PesagemEntity> Pesagens() => new List<PesagemEntity>
        {
            new PesagemEntity { Numero = 1, Data = Dia.AddHours(12), Descricao = "Refeição", ValorUnitario = 50m, PesoAferido = 0.4m, Quantidade = 0.4m },
            new PesagemEntity { Numero = 2, Data = Dia.AddHours(13), Descricao = "Refeição", ValorUnitario = 50m, PesoAferido = 0.6m, Quantidade = 0.6m }
        };

        // Two days, 4 tickets, 2 kg and R$ 100: half a kilo and R$ 25 per ticket.
        private static List<T> Fluxo<T>(T item) where T : global::Dominio.Relatorio.FluxoPesagens.Base.FluxoPesagemBaseModel
        {
            item.QuantidadeDiasAvaliados = 2;
            item.QuantidadeComandasEmitidas = 4;
            item.PesoTotalAferido = 2m;
            item.FaturamentoTotal = 100m;
            return new List<T> { item };
        }

        private static readonly List<FaturamentoModel> Faturamento = new List<FaturamentoModel>
            { new FaturamentoModel { Periodo = "03/2024", QuantidadeComandasEmitidas = 2, PesoTotalAferido = 1m, FaturamentoTotal = 50m } };

        private static readonly List<VendaPorPrecoModel> Vendas = new List<VendaPorPrecoModel>
            { new VendaPorPrecoModel { Descricao = "Refeição", NumeroComandas = 2, PesoAferido = 1m, Quantidade = 1m, Total = 50m } };

        /// <summary>
        /// The daily report sums 0,4 + 0,6 = 1,000 kg and R$ 50. The fluxo report averages 4
        /// comandas over 2 days to 2, and 2 kg over 4 comandas to 0,500 kg. The listing prints
        /// pesagem 2 as 0,600 kg × R$ 50,00 = R$ 30,00.
        /// </summary>
        public static IEnumerable<object[]> Impressoes() => new[]
        {
            new object[] { Relatorios.ListaPrecos, new PrecosPrintModel(new List<PrecoEntity> { new PrecoEntity { Titulo = "Refeição", PrecoComum = 59.9m } }), new[] { "Refeição", "R$ 59,90" } },
            new object[] { Relatorios.RelatorioDiario, new RelatorioDiarioPrintModel(new EmpresaEntity { Nome = "Restaurante" }, Dia, Pesagens()), new[] { "Restaurante", "08/03/2024", "Comandas emitidas: 2", "Peso total: 1,000 kg", "Faturamento: R$ 50,00" } },
            new object[] { Relatorios.RelatorioFaturamento, new FaturamentoPrintModel(TipoAgrupamento.Mes, Dia, Dia, Faturamento), new[] { "Agrupado por: Mês", "03/2024", "Faturamento: R$ 50,00" } },
            new object[] { Relatorios.RelatorioFluxoPesagem, new FluxoPesagemPrintModel<FluxoPesagensPorHoraModel>(Dia, Dia, Fluxo(new FluxoPesagensPorHoraModel { Horario = 12 })), new[] { "12:00", "Média de comandas: 2", "Peso médio por comanda: 0,500 kg", "Soma dos pesos médios: 0,500 kg" } },
            new object[] { Relatorios.RelatorioListagemPesagens, new ListagemPesagensPrintModel(Dia, Dia, Pesagens()), new[] { "N. 2", "0,600 kg x R$ 50,00 = R$ 30,00", "Faturamento: R$ 50,00" } },
            new object[] { Relatorios.RelatorioVendaPorPreco, new VendaPorPrecoPrintModel(Dia, Dia, Vendas), new[] { "Refeição", "Comandas: 2", "Total: R$ 50,00" } }
        };

        [Theory]
        [MemberData(nameof(Impressoes))]
        public void RelatorioImpressoPeloModeloDaImpressao(string template, object modelo, string[] esperados)
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var texto = StubbleHelper.Parse(template, modelo);
                // Only the Content of each print item is joined, so items that carry formatting
                // add no text.
                var impresso = string.Concat(new PrintCollection(new PrintOptions("COM1", 64, 48, 24), texto, BarCodeType.Ean13).Select(i => i.Content));

                foreach (var esperado in esperados)
                    Assert.Contains(esperado, impresso);
                Assert.DoesNotContain("<", impresso);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        /// <summary>
        /// Faturamento column 3 is R$ 50. Per-hour fluxo column 6 is 2 kg / 4 comandas = 0.5.
        /// Per-weekday column 7 is R$ 100 / 4 = 25. The pesagem sheet's column 6 is the first
        /// pesagem's 0.4 × 50 = 20. Vendas column 4 is 50.
        /// </summary>
        public static IEnumerable<object[]> Planilhas() => new[]
        {
            new object[] { (Func<byte[]>)(() => Faturamento.ToExcel()), "03/2024", 3, 50d },
            new object[] { (Func<byte[]>)(() => Fluxo(new FluxoPesagensPorHoraModel { Horario = 12 }).ToExcel()), "12:00", 6, 0.5d },
            new object[] { (Func<byte[]>)(() => Fluxo(new FluxoPesagensPorDiaSemanaModel { DiaSemana = DayOfWeek.Monday }).ToExcel()), "Segunda-feira", 7, 25d },
            new object[] { (Func<byte[]>)(() => Pesagens().ToExcel()), "Refeição", 6, 20d },
            new object[] { (Func<byte[]>)(() => Vendas.ToExcel()), "Refeição", 4, 50d }
        };

        [Theory]
        [MemberData(nameof(Planilhas))]
        public void PlanilhaLidaDeVolta(Func<byte[]> exportar, string texto, int coluna, double valor)
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            // Set before exportar runs inside the try, so any culture-dependent text in the sheet
            // comes out under pt-BR.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                // Row index 1 holds the first exported item in each case, as the pesagem value of
                // 20 shows.
                var linha = new XSSFWorkbook(new MemoryStream(exportar())).GetSheetAt(0).GetRow(1);

                Assert.Contains(texto, linha.Cells.Select(c => c.ToString()));
                // The numeric value is compared to six decimal places.
                Assert.Equal(valor, linha.GetCell(coluna).NumericCellValue, 6);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }
    }
}
