/*
 * Runs a comanda text with markup tags through two ESC/POS print services and one Sweda service,
 * and compares exactly what each one writes. Imprimir points an ESC/POS service at a temporary
 * file used as its port, then prints, cuts and reads the file back. The Sweda test instead reads
 * SI300.txt from the working folder. Logo supplies a tiny PNG so the image bytes are predictable.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Cyriren.Legacy.Epson.Services;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Sweda.Services;
using Cyriren.VipPrinter.Services;
using Vip.Printer.Enums;
using Xunit;

namespace Cyriren.Tests.Impressao
{
    public class ImpressaoTests
    {
        /// <summary>
        /// Mixes a logo, centering, large and small text, bold, an EAN-13 code and a plain line,
        /// and includes a ç so character conversion is checked too.
        /// </summary>
        private const string Comanda = "<logo align=\"center\" />\n<center><large>RESTAURANTE</large></center>\n" +
                                       "<small>Comanda 12</small>\n<b>Total</b> R$ 10,00 Preço\n<barcode>789012345678</barcode>\nVolte sempre\n";
        /// <summary>
        /// This sequence is expected at the start of every output here and again just before the
        /// cut command, as the assertions show.
        /// </summary>
        private const string Inicio = "\u001B@\u001Bt\u0002";

        // An 8 x 2 logo: a black row over a white one.
        private static byte[] Logo()
        {
            using (var bitmap = new Bitmap(8, 2))
            using (var stream = new MemoryStream())
            {
                for (var x = 0; x < 8; x++)
                {
                    bitmap.SetPixel(x, 0, Color.Black);
                    bitmap.SetPixel(x, 1, Color.White);
                }

                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Print and Cut both get the same path, so their output ends up in one file in call order.
        /// </summary>
        private static byte[] Imprimir(IPrintService servico, string texto, byte[] logo)
        {
            var porta = Path.GetTempFileName();
            // Removes the empty file GetTempFileName made, so the read below finds a file only if
            // the service wrote one.
            File.Delete(porta);
            var opcoes = new PrintOptions(porta, 64, 48, 24);
            servico.Print(new PrintCollection(opcoes, texto, BarCodeType.Ean13, logo));
            servico.Cut(porta, CutType.FullPaperCut);
            var bytes = File.ReadAllBytes(porta);
            File.Delete(porta);
            return bytes;
        }

        [Fact]
        public void ComandaEmEscPos()
        {
            // The raster block for the 8 x 2 logo ends in 0xFF then 0x00, one byte per 8-pixel
            // row. The barcode length byte is 0x0C for the 12 digits, and ç is expected as the
            // single byte 0x87.
            var esperado = Inicio +
                           "\u001Ba\u0001\u001Dv0\u0000\u0001\u0000\u0002\u0000\u00FF\u0000\u001Ba\u0000" +
                           "\u001B!0      RESTAURANTE\n\u001B!\u0000" +
                           "\u001B!\u0001Comanda 12\n\u001B!\u0000" +
                           "\u001BE\u0001Total\u001BE\u0000 R$ 10,00 Pre\u0087o\n" +
                           "\u001Ba\u0001\u001DkC\u000C789012345678\u001Ba\u0000" +
                           "Volte sempre\n" +
                           Inicio + "\u001DVA\u0000";

            // Each char of the expected string is cast to a byte, so every char in it must stay
            // within 0 to 255.
            Assert.Equal(esperado.Select(c => (byte)c), Imprimir(new VipPrinterPrintService(PrinterType.Epson), Comanda, Logo()));
        }

        [Theory]
        [InlineData("<blink>Oi</blink>", Inicio + "<blink>Oi</blink>\n")]
        [InlineData("<logo align=\"center\" />\n", Inicio + "\u001Ba\u0001\u001Ba\u0000")]
        public void TagDesconhecidaOuSemLogo(string texto, string esperado)
        {
            // An unknown tag passes through as text with its newline, and a logo tag with a null
            // logo leaves only the two alignment commands.
            Assert.Equal((esperado + Inicio + "\u001DVA\u0000").Select(c => (byte)c), Imprimir(new EpsonPrintService(), texto, null));
        }

        [Fact]
        public void ComandaNasTagsDaSweda()
        {
            // Deleted first so the read below sees only what this test writes.
            File.Delete("SI300.txt");
            var servico = new SwedaPrintService();

            servico.Print(new PrintCollection(new PrintOptions("COM1", 64, 48, 24), Comanda, BarCodeType.Ean13, Logo()));
            servico.Cut("COM1");

            // The image goes in as a reference to a .bmp file, tags stay as text, and ç is kept
            // because the file is read as UTF-8.
            Assert.Matches("^\\{SI300_iImprimirImagem:[^}]+\\.bmp\\}<xl>      RESTAURANTE\n</xl><c>Comanda 12\n</c>" +
                           "<b><n>Total</n></b><n> R\\$ 10,00 Preço\n</n><ean13>789012345678</ean13><n>Volte sempre\n</n>" +
                           "<sl>1</sl><gui></gui>$", File.ReadAllText("SI300.txt", Encoding.UTF8));
            File.Delete("SI300.txt");

            Directory.CreateDirectory("SI300.txt");
            // A folder named SI300.txt makes the write fail; Assert.Throws needs exactly Exception
            // here, not a subtype.
            var erro = Assert.Throws<Exception>(() => servico.Cut("COM1"));
            Directory.Delete("SI300.txt");
            Assert.Equal("Não foi possível estabelecer comunicação com a impressora", erro.Message);
        }
    }
}
