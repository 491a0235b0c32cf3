/*
 * Abstracts choosing an IPrintService for a printer model and communication type, so
 * PrintServiceFactoryMock can replace the real factory.
 */
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Cyriren.Legacy.PlainTextTable.Print.Print;

namespace Dominio.Cadastro.Impressora.Configuracao.Factory
{
    public interface IPrintServiceFactory
    {
        IPrintService PrintService(ModeloImpressora modeloImpressora, TipoComunicacaoImpressora tipoComunicacao);
    }
}
