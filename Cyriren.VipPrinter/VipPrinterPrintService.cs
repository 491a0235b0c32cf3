/*
 * Sends a collection of print items to a receipt printer through the Vip.Printer library, and
 * issues paper cuts. Print opens one printer for the port named in the collection's options and
 * turns each item, by its font type, into text, barcode or image commands. It calls PrintDocument
 * once, after the loop. Barcodes and images change the alignment for themselves, then set it back
 * to left. Image errors are written to the console rather than stopping the job.
 */
using System;
using System.Text;
using Cyriren.Legacy.PlainTextTable.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Helpers;
using Cyriren.Legacy.PlainTextTable.Print.Print;

namespace Cyriren.VipPrinter.Services
{
    public class VipPrinterPrintService : IPrintService
    {
        /// <summary>
        /// Fixed at construction and passed to every Printer created by Print and Cut.
        /// </summary>
        private readonly Vip.Printer.Enums.PrinterType _printerType;
        public VipPrinterPrintService(Vip.Printer.Enums.PrinterType printerType)
        {
            _printerType = printerType;
        }

        public void Print(PrintCollection printCollection)
        {
            var options = printCollection.Options;
            var printer = new Vip.Printer.Printer(options.PortName, _printerType);

            foreach (var printItem in printCollection)
            {
                // An item whose font type matches none of these cases adds nothing to the
                // document.
                switch (printItem.FontType)
                {
                    case FontType.Text:
                        PrintText(printer, printItem);
                        break;
                    case FontType.BarCode:
                        PrintBarCode(printer, printItem);
                        break;
                    case FontType.Image:
                        TryPrintImage(printer, options, printItem);
                        break;
                }
            }

            // Runs only after the loop, so every item's commands come before the document is
            // printed.
            printer.PrintDocument(1);
        }

        public void Cut(string portName, CutType cutType = CutType.FullPaperCut)
        {
            var printer = new Vip.Printer.Printer(portName, _printerType);

            // A cut type outside these two cases adds no cut, but PrintDocument still runs.
            switch (cutType)
            {
                case CutType.FullPaperCut:
                    printer.FullPaperCut();
                    break;
                case CutType.PartialPaperCut:
                    printer.PartialPaperCut();
                    break;
            }

            printer.PrintDocument(1);
        }

        private static void PrintText(Vip.Printer.Printer printer, PrintItem printItem)
        {
            switch (printItem.FontSize)
            {
                case FontSize.Micro:
                    printer.CondensedMode(printItem.Content);
                    break;
                case FontSize.Normal:
                    // Only the first true flag is used, in the order italic, underline, bold. An
                    // item that is both italic and bold prints in italic only. Micro and Large
                    // sizes ignore these flags.
                    if (printItem.Italic)
                    {
                        printer.ItalicMode(printItem.Content);
                    }
                    else if (printItem.Underline)
                    {
                        printer.UnderlineMode(printItem.Content);
                    }
                    else if (printItem.Bold)
                    {
                        printer.BoldMode(printItem.Content);
                    }
                    else
                    {
                        printer.Write(printItem.Content);
                    }
                    break;
                case FontSize.Large:
                    printer.ExpandedMode(printItem.Content);
                    break;
            }
        }

        private static void PrintBarCode(Vip.Printer.Printer printer, PrintItem printItem)
        {
            // Barcodes are always centered, even when the type matches no case and nothing is
            // printed.
            printer.AlignCenter();

            switch (printItem.BarCodeType)
            {
                case BarCodeType.Ean13:
                    printer.Ean13(printItem.Content);
                    break;
                case BarCodeType.Code128:
                    printer.Code128(printItem.Content);
                    break;
            }

            // Restores left alignment so that later text is not centered.
            printer.AlignLeft();
        }

        private static void TryPrintImage(Vip.Printer.Printer printer, PrintOptions options, PrintItem printItem)
        {
            try
            {
                SetImageAlignment(printer, printItem.Alignment);
                // A null buffer prints no image, but the finally block still resets the alignment.
                var buffer = printItem.ToBitmapBytes(printableWidth: options.PrintableWidth);
                if (buffer != null)
                {
                    printer.Image(buffer, true);
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so the remaining items in the collection
                // still print.
                Console.WriteLine(e);
            }
            finally
            {
                // The reset has its own try so that an error here cannot escape the finally block.
                try
                {
                    printer.AlignLeft();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
        }

        private static void SetImageAlignment(Vip.Printer.Printer printer, HorizontalAlign alignment)
        {
            switch (alignment)
            {
                case HorizontalAlign.Center:
                    printer.AlignCenter();
                    break;
                case HorizontalAlign.Right:
                    printer.AlignRight();
                    break;
                // Any value other than Center or Right, Left included, falls back to left
                // alignment.
                default:
                    printer.AlignLeft();
                    break;
            }
        }
    }
}
