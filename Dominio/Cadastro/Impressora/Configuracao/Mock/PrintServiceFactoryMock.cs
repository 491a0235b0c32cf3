/*
 * Replaces the print service factory where no printer should be touched. Whatever model and type
 * are asked for, it returns a new PrintServiceMock whose Print and Cut do nothing.
 */
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;

namespace Dominio.Cadastro.Impressora.Configuracao.Mock
{
    public class PrintServiceFactoryMock : Factory.IPrintServiceFactory
    {
        public IPrintService PrintService(ModeloImpressora modeloImpressora, TipoComunicacaoImpressora tipoComunicacao)
        {
            return new PrintServiceMock();
        }
        
        #region Classes Mock

        /// <summary>
        /// Accepts any print collection and cut request and discards them without error.
        /// </summary>
        private class PrintServiceMock : IPrintService
        {
            public void Print(PrintCollection printCollection)
            {
                
            }

            public void Cut(string portName, CutType cut = CutType.FullPaperCut)
            {
            }
        }

        #endregion
    }
}
