/*
 * Prints a comanda on the configured printer. It loads the printer configuration, gets a print
 * service for the printer model and communication type, renders the comanda template with Stubble
 * against the model and prints it. Each complement is then rendered against the same model and
 * printed after a partial cut. A full cut follows only when the configuration asks for it.
 */
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Legacy.Stubble.Helpers;

namespace Dominio.Cadastro.Comanda.Comanda.Servico
{
    public class ServicoComanda : IServicoComanda
    {
        private readonly IPrintServiceFactory _printServiceFactory;
        private readonly IRepositorioConfiguracaoImpressora _repositorioConfiguracaoImpressora;

        public ServicoComanda(IRepositorioConfiguracaoImpressora repositorioConfiguracaoImpressora, IPrintServiceFactory printServiceFactory)
        {
            _repositorioConfiguracaoImpressora = repositorioConfiguracaoImpressora;
            _printServiceFactory = printServiceFactory;
        }

        public void Imprimir(ComandaModel comanda)
        {
            var configuracao = _repositorioConfiguracaoImpressora.ObterConfiguracaoImpressora();
            var printService = _printServiceFactory.PrintService(configuracao.ModeloImpressora, configuracao.TipoComunicacaoImpressora);
            var printOptions = new PrintOptions(configuracao.PortName, configuracao.QuantidadeCaracteresFontePequena, configuracao.QuantidadeCaracteresFonteMedia, configuracao.QuantidadeCaracteresFonteGrande);
            // Renders the template with the whole model as data, so the template can use any
            // public property such as Total or CodigoBarras.
            var comandaProcessada = StubbleHelper.Parse(comanda.ModeloComanda.Template, comanda);
            var barCodeType = comanda.ConfiguracaoComanda.ModeloCodigo;
            var printCollection = new PrintCollection(printOptions, comandaProcessada, barCodeType, comanda.Empresa.LogoComanda);
            printService.Print(printCollection);

            // Complementos
            foreach (var complemento in comanda.Complementos ?? new System.Collections.Generic.List<Complemento.Entidades.ComplementoComandaEntity>())
            {
                comandaProcessada = StubbleHelper.Parse(complemento.Template, comanda);
                printCollection = new PrintCollection(printOptions, comandaProcessada, barCodeType, comanda.Empresa.LogoComanda);
                // The partial cut comes before each complement is printed, separating it from the
                // part printed just before it.
                printService.Cut(printOptions.PortName, CutType.PartialPaperCut);
                printService.Print(printCollection);
            }

            // The final full cut is optional, so without this setting the paper is left uncut
            // after the last part.
            if (configuracao.CortarPapelAoFinalDaImpressao)
                printService.Cut(printOptions.PortName, CutType.FullPaperCut);
        }
    }
}
