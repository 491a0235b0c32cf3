// Stand-in for the Vip.Printer library (not served on NuGet), written from Cyriren's calls: only the Printer
// members that VipPrinterPrintService calls. It builds ESC/POS commands (the set that the Epson, Bematech and
// Daruma thermal printers share, text in code page 850) and, on PrintDocument, appends them to the printer name
// taken as a path: a device such as /dev/usb/lp0, or a file.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Vip.Printer.Enums;

namespace Vip.Printer
{
    public class Printer
    {
        private static readonly Encoding CodePage = Encoding.GetEncoding(850);
        private readonly List<byte> _document = new List<byte>();
        private readonly string _printerName;

        public Printer(string printerName, PrinterType type)
        {
            _printerName = printerName;
            Command("\u001B@\u001Bt\u0002"); // initialise; character table PC850
        }

        public void Write(string text) => _document.AddRange(CodePage.GetBytes(text ?? string.Empty));

        public void BoldMode(string text) => Styled("\u001BE\u0001", text, "\u001BE\u0000");
        public void ItalicMode(string text) => Styled("\u001B4", text, "\u001B5");
        public void UnderlineMode(string text) => Styled("\u001B-\u0001", text, "\u001B-\u0000");
        public void CondensedMode(string text) => Styled("\u001B!\u0001", text, "\u001B!\u0000");
        public void ExpandedMode(string text) => Styled("\u001B!\u0030", text, "\u001B!\u0000");

        public void AlignLeft() => Command("\u001Ba\u0000");
        public void AlignCenter() => Command("\u001Ba\u0001");
        public void AlignRight() => Command("\u001Ba\u0002");

        public void Ean13(string code) => Styled("\u001DkC" + (char)code.Length, code, string.Empty);
        public void Code128(string code) => Styled("\u001DkI" + (char)(code.Length + 2) + "{B", code, string.Empty);

        public void FullPaperCut() => Command("\u001DVA\u0000");
        public void PartialPaperCut() => Command("\u001DVB\u0000");

        // Raster bit image (GS v 0): one bit a dot, dark pixels printed; low density doubles each dot.
        public void Image(byte[] bytes, bool highDensity)
        {
            using (var stream = new MemoryStream(bytes))
            using (var bitmap = new Bitmap(stream))
            {
                var widthBytes = (bitmap.Width + 7) / 8;
                Command("\u001Dv0" + (char)(highDensity ? 0 : 3) + (char)(widthBytes % 256) + (char)(widthBytes / 256) +
                        (char)(bitmap.Height % 256) + (char)(bitmap.Height / 256));
                for (var y = 0; y < bitmap.Height; y++)
                {
                    for (var x = 0; x < widthBytes * 8; x += 8)
                    {
                        byte dots = 0;
                        for (var bit = 0; bit < 8 && x + bit < bitmap.Width; bit++)
                        {
                            var pixel = bitmap.GetPixel(x + bit, y);
                            if (pixel.A >= 128 && pixel.R * 299 + pixel.G * 587 + pixel.B * 114 < 128000)
                                dots |= (byte)(0x80 >> bit);
                        }

                        _document.Add(dots);
                    }
                }
            }
        }

        public void PrintDocument(int copies)
        {
            using (var stream = new FileStream(_printerName, FileMode.OpenOrCreate, FileAccess.Write))
            {
                if (stream.CanSeek)
                    stream.Seek(0, SeekOrigin.End);

                var document = _document.ToArray();
                for (var i = 0; i < copies; i++)
                    stream.Write(document, 0, document.Length);
            }
        }

        private void Styled(string start, string text, string end)
        {
            Command(start);
            Write(text);
            Command(end);
        }

        private void Command(string command)
        {
            foreach (var c in command)
                _document.Add((byte)c);
        }
    }
}
