/*
 * Turns a collection of print items into tagged text and image files for the native SI300 driver
 * in Sweda300. Print walks the items in order and routes each by font type to the text, barcode or
 * image routine. Text and barcode markup goes through EnviarComandoParaImpressora, which throws on
 * a failed send, while image failures are only logged. A static lock serialises Print and Cut so
 * that commands from different threads do not interleave.
 */
using System;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Helpers;
using Cyriren.Legacy.PlainTextTable.Print.Print;

namespace Cyriren.Sweda.Services
{
    public class SwedaPrintService : IPrintService
    {
        /// <summary>
        /// Static, so one lock is shared by every instance of the service.
        /// </summary>
        private static readonly object Lock = new object();

        public void Print(PrintCollection printCollection)
        {
            lock (Lock)
            {
                foreach (var printItem in printCollection)
                {
                    // Items whose font type matches none of these cases are skipped. A failed text
                    // or barcode send throws out of the loop, so the items after it are not
                    // printed.
                    switch (printItem.FontType)
                    {
                        case FontType.Text:
                            PrintText(printItem);
                            break;
                        case FontType.BarCode:
                            PrintBarCode(printItem);
                            break;
                        case FontType.Image:
                            TryPrintImage(printCollection.Options, printItem);
                            break;
                    }
                }
            }
        }

        public void Cut(string portName, CutType cutType = CutType.PartialPaperCut)
        {
            lock (Lock)
            {
                EnviarComandoParaImpressora("<sl>1</sl><gui></gui>");
            }
        }

        private static void PrintText(PrintItem printItem)
        {
            var content = printItem.Content;
            // Tags nest with size innermost and bold outermost: a large, bold item "Total" becomes
            // "<b><xl>Total</xl></b>". Sizes outside these three cases get no size tag.
            switch (printItem.FontSize)
            {
                case FontSize.Micro:
                    content = "<c>" + content + "</c>";
                    break;
                case FontSize.Normal:
                    content = "<n>" + content + "</n>";
                    break;
                case FontSize.Large:
                    content = "<xl>" + content + "</xl>";
                    break;
            }

            if (printItem.Italic)
            {
                content = "<i>" + content + "</i>";
            }
            if (printItem.Underline)
            {
                content = "<s>" + content + "</s>";
            }
            if (printItem.Bold)
            {
                content = "<b>" + content + "</b>";
            }

            EnviarComandoParaImpressora(content);
        }

        private static void PrintBarCode(PrintItem printItem)
        {
            var content = printItem.Content;
            switch (printItem.BarCodeType)
            {
                case BarCodeType.Ean13:
                    content = "<ean13>" + content + "</ean13>";
                    break;
                case BarCodeType.Code128:
                    content = "<code128>" + content + "</code128>";
                    break;
                // Any barcode type other than Code128 is printed as EAN-13.
                default:
                    content = "<ean13>" + content + "</ean13>";
                    break;
            }

            EnviarComandoParaImpressora(content);
        }

        private static void TryPrintImage(PrintOptions options, PrintItem printItem)
        {
            string file = null;
            try
            {
                // A null file skips printing; an exception from saving or printing is written to
                // the console and not rethrown.
                file = PrintImageHelper.SaveTemporaryBitmap(printItem, options.PrintableWidth, options.PrintableWidth);
                if (file != null)
                {
                    Sweda300.SI300_iImprimirImagem(file);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                // Runs even when saving threw, so file may still be null here.
                PrintImageHelper.DeleteTemporaryBitmap(file);
            }
        }

        private static void EnviarComandoParaImpressora(string comando)
        {
            // Only a return of 1 counts as success; the length argument passed here is 0.
            if (Sweda300.SI300_iImprimirTexto(comando, 0) != 1)
                throw new Exception("Não foi possível estabelecer comunicação com a impressora");
        }
    }
}
