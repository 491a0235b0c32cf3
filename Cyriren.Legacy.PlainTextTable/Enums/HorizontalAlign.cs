/*
 * Horizontal alignment of a printed line, barcode or logo.
 */
namespace Cyriren.Legacy.PlainTextTable.Enums
{
    public enum HorizontalAlign
    {
        Left,
        Center,
        Right
    }
}
