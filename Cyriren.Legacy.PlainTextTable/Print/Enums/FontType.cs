/*
 * Which kind of content a PrintItem holds for printing.
 */
namespace Cyriren.Legacy.PlainTextTable.Print.Enums
{
    public enum FontType
    {
        Text,
        BarCode,
        Image
    }
}
