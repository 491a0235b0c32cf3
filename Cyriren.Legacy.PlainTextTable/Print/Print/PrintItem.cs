/*
 * One printable piece. FontType says whether Content holds text or a barcode code, or whether
 * Image holds picture bytes; the other fields carry style and alignment.
 */
using Cyriren.Legacy.PlainTextTable.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Enums;

namespace Cyriren.Legacy.PlainTextTable.Print.Print
{
    public class PrintItem
    {
        public FontType FontType { get; set; }
        public FontSize FontSize { get; set; }
        public string Content { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public BarCodeType BarCodeType { get; set; }
        public HorizontalAlign Alignment { get; set; }
        public byte[] Image { get; set; }
    }
}
