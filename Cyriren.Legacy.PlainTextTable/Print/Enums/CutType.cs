/*
 * Whether the printer cuts the paper fully or partially.
 */
namespace Cyriren.Legacy.PlainTextTable.Print.Enums
{
    public enum CutType
    {
        FullPaperCut,
        PartialPaperCut
    }
}
