/*
 * Prints a parsed PrintCollection and cuts paper at a named printer port.
 */
using Cyriren.Legacy.PlainTextTable.Print.Enums;

namespace Cyriren.Legacy.PlainTextTable.Print.Print
{
    public interface IPrintService
    {
        void Print(PrintCollection printCollection);

        void Cut(string portName, CutType cutType = CutType.FullPaperCut);
    }
}
