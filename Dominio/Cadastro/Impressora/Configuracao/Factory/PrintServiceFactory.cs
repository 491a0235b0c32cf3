/*
 * Picks the vendor print service for a printer model and communication type. With Impressora
 * communication, Epson, Daruma and the Bematech models go through VipPrinterPrintService keyed by
 * brand, and any other model gets ElginPrintService. Every other communication type maps each
 * model to its brand's own service, and unknown models there yield null.
 */
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Cyriren.Legacy.Bematech.Services;
using Cyriren.Legacy.Elgin.Services;
using Cyriren.Legacy.Epson.Services;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Sweda.Services;
using Cyriren.VipPrinter.Services;
using Vip.Printer.Enums;

namespace Dominio.Cadastro.Impressora.Configuracao.Factory
{
    public class PrintServiceFactory : IPrintServiceFactory
    {
        public IPrintService PrintService(ModeloImpressora modeloImpressora, TipoComunicacaoImpressora tipoComunicacao)
        {
            if (tipoComunicacao == TipoComunicacaoImpressora.Impressora)
            {
                // Models without a brand mapping here, such as ElginI9 or Tanca, fall to
                // ElginPrintService.
                switch (modeloImpressora)
                {
                    case ModeloImpressora.EpsonTmT20:
                        return new VipPrinterPrintService(PrinterType.Epson);
                    case ModeloImpressora.DarumaDr800:
                        return new VipPrinterPrintService(PrinterType.Daruma);
                    case ModeloImpressora.BematechMp2500Th:
                    case ModeloImpressora.BematechMp4000Th:
                    case ModeloImpressora.BematechMp4200Th:
                        return new VipPrinterPrintService(PrinterType.Bematech);
                    default:
                        return new ElginPrintService();
                }
            }
            
            // Reached for any communication type other than Impressora. Daruma still uses
            // VipPrinterPrintService on this path.
            switch (modeloImpressora)
            {
                case ModeloImpressora.BematechMp2500Th:
                case ModeloImpressora.BematechMp4000Th:
                case ModeloImpressora.BematechMp4200Th:
                    return new BematechPrintService();
                case ModeloImpressora.EpsonTmT20:
                    return new EpsonPrintService();
                case ModeloImpressora.ElginI9:
                case ModeloImpressora.ElginVox:
                    return new ElginPrintService();
                case ModeloImpressora.Tanca:
                    return new ElginPrintService();
                case ModeloImpressora.SwedaSi300:
                    return new SwedaPrintService();
                case ModeloImpressora.DarumaDr800:
                    return new VipPrinterPrintService(PrinterType.Daruma);
                default:
                    // A model not listed above yields null, so callers must check the result
                    // before printing.
                    return null;
            }
        }
    }
}
