namespace Cyriren.Legacy.PlainTextTable.Print.Enums
{
    // The three sizes of PrintOptions: small (condensed), medium (the printer's normal font), large (expanded).
    public enum FontSize
    {
        Micro,
        Normal,
        Large
    }
}
