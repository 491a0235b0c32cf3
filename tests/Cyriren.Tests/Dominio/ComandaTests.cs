/*
 * Tests comanda numbering, two client-specific flags and printing through ServicoComanda. Comanda
 * builds a ComandaModel from a fixed company, phrase and configuration, with phrases and the
 * footer turned on. It adds a pesagem numbered 15 whose unit price is the price's PrecoComum and
 * whose quantity and weight are the given kilos. ImpressoraFalsa plays three roles at once: the
 * printer configuration repository, the print service factory and the print service. It records
 * every PrintCollection and every cut so the printing test can inspect them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Enum;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Resources;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    public class ComandaTests
    {
        private static ComandaModel Comanda(decimal peso, PrecoEntity preco, string template = "", List<ComplementoComandaEntity> complementos = null)
        {
            var pesagem = new PesagemEntity { Numero = 15, Descricao = preco.Titulo, ValorUnitario = preco.PrecoComum, Quantidade = peso, PesoAferido = peso };
            var configuracao = new ConfiguracaoComandaEntity { ExibirFrases = true, MensagemRodape = "Volte sempre" };
            var empresa = new EmpresaEntity { Nome = "Restaurante Bom Prato", Endereco = "Rua A", EnderecoNumero = "10", Bairro = "Centro", Cidade = "São Paulo", Estado = "SP" };
            return new ComandaModel(empresa, new FraseEntity { Descricao = "Comer bem é viver bem", Autor = "Anônimo" },
                new ModeloComandaEntity { Template = template }, configuracao, pesagem, preco, complementos);
        }

        /// <summary>
        /// Sequencial goes 10, 11 whatever the date. ZeraTodoDia keeps counting from 10 on the same
        /// day, and restarts at IniciarZeraTodoDia (1) when the last comanda was yesterday. The
        /// second call shows that the first call advanced the stored number.
        /// </summary>
        [Theory]
        [InlineData(TipoNumeracao.Sequencial, -1, 10, 11)]
        [InlineData(TipoNumeracao.ZeraTodoDia, 0, 10, 11)]
        [InlineData(TipoNumeracao.ZeraTodoDia, -1, 1, 2)]
        public void NumeracaoDasComandas(TipoNumeracao tipo, int diasDesdeUltima, int primeira, int segunda)
        {
            var configuracao = new ConfiguracaoComandaEntity
            {
                TipoNumeracao = tipo, NumeroProximaComanda = 10, IniciarZeraTodoDia = 1, DataUltimaComanda = DateTime.Now.AddDays(diasDesdeUltima)
            };

            Assert.Equal(primeira, configuracao.ProximoNumeroComanda());
            Assert.Equal(segunda, configuracao.ProximoNumeroComanda());
        }

        // Pritatix: 5% de desconto de empresa conveniada abaixo do limite à vontade, só no preço padrão.
        [Theory]
        [InlineData(0.4, true, true, 19)]
        [InlineData(0.8, true, false, 38)]
        [InlineData(0.4, false, false, 19)]
        public void DescontoEmpresaConveniada(double peso, bool padrao, bool aplica, double totalConveniada)
        {
            var preco = PrecoTests.Preco();
            preco.Padrao = padrao;
            // With PrecoComum 50 and a Comum-day à vontade value of 30: 0.4 kg costs R$ 20, and 5%
            // off gives 19; 0.8 kg costs R$ 40, and 5% off gives 38. TotalEmpresaConveniada
            // carries the 5% discount even in the cases where AplicarDescontoEmpresaConveniada is
            // false.
            var pritatix = Comanda((decimal)peso, preco).Clientes.Pritatix;

            Assert.Equal(aplica, pritatix.AplicarDescontoEmpresaConveniada);
            Assert.Equal((decimal)totalConveniada, pritatix.TotalEmpresaConveniada);
        }

        // Taldalix: mensagem "para viagem" quando a modalidade Kg100G100 passa do limite à vontade.
        [Theory]
        [InlineData(ModalidadePreco.Kg100G100, 0.8, true)]
        [InlineData(ModalidadePreco.Kg100G100, 0.4, false)]
        [InlineData(ModalidadePreco.PorQuilo, 0.8, false)]
        public void MensagemParaViagem(ModalidadePreco modalidade, double peso, bool exibe)
        {
            var preco = PrecoTests.Preco();
            preco.Modalidade = modalidade;

            // 0.8 kg at R$ 50 costs R$ 40, above the Comum-day à vontade value of 30, and shows
            // the message only under Kg100G100. 0.4 kg costs R$ 20.
            Assert.Equal(exibe, Comanda((decimal)peso, preco).Clientes.Taldalix.ExibirMensagemParaViagem);
        }

        [Fact]
        public void ImprimeComandaDoModeloEComplementos()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            // pt-BR makes the amounts print as "0,500" and "R$ 25,00". The finally block restores
            // the thread's culture for other tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var impressora = new ImpressoraFalsa();
                var complemento = new ComplementoComandaEntity { Template = "Complemento da comanda {{Pesagem.Numero}}" };
                var comanda = Comanda(0.5m, PrecoTests.Preco(), ModelosComanda.ModeloComanda01, new List<ComplementoComandaEntity> { complemento });

                // The same fake is passed as both constructor arguments, so the configuration it
                // returns and the service it prints to are one object.
                new ServicoComanda(impressora, impressora).Imprimir(comanda);

                // There is one collection for the comanda and one for its complement, in that
                // order. 0.5 kg × R$ 50 gives the R$ 25,00 total.
                Assert.Equal(2, impressora.Impressos.Count);
                var comandaImpressa = string.Concat(impressora.Impressos[0].Select(s => s.Content));
                Assert.Contains("COMANDA 15", comandaImpressa);
                Assert.Contains("0,500 kg x R$ 50,00/kg", comandaImpressa);
                Assert.Contains("Total: R$ 25,00", comandaImpressa);
                Assert.Contains("Comer bem é viver bem", comandaImpressa);
                Assert.Contains("Volte sempre", comandaImpressa);
                Assert.DoesNotContain("{{", comandaImpressa);
                // The comanda printed from ModeloComanda01 holds at least one image item.
                Assert.Contains(impressora.Impressos[0], i => i.FontType == FontType.Image);
                Assert.Equal("Complemento da comanda 15\n", string.Concat(impressora.Impressos[1].Select(s => s.Content)));
                // CortarPapelAoFinalDaImpressao is on: a partial cut comes first and a full cut
                // comes last.
                Assert.Equal(new[] { CutType.PartialPaperCut, CutType.FullPaperCut }, impressora.Cortes.ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        private class ImpressoraFalsa : IRepositorioConfiguracaoImpressora, IPrintServiceFactory, IPrintService
        {
            public List<PrintCollection> Impressos { get; } = new List<PrintCollection>();
            public List<CutType> Cortes { get; } = new List<CutType>();

            public ConfiguracaoImpressoraEntity ObterConfiguracaoImpressora() => new ConfiguracaoImpressoraEntity
            {
                ModeloImpressora = ModeloImpressora.EpsonTmT20, TipoComunicacaoImpressora = TipoComunicacaoImpressora.Usb,
                QuantidadeCaracteresFontePequena = 64, QuantidadeCaracteresFonteMedia = 48, QuantidadeCaracteresFonteGrande = 24,
                CortarPapelAoFinalDaImpressao = true
            };

            public void Salvar(ConfiguracaoImpressoraEntity entity) => throw new NotSupportedException();
            /// <summary>
            /// Returns itself for any model and connection type, so every print lands in Impressos.
            /// </summary>
            public IPrintService PrintService(ModeloImpressora modeloImpressora, TipoComunicacaoImpressora tipoComunicacao) => this;
            public void Print(PrintCollection printCollection) => Impressos.Add(printCollection);
            public void Cut(string portName, CutType cutType = CutType.FullPaperCut) => Cortes.Add(cutType);
        }
    }
}
