namespace Cyriren.Legacy.PlainTextTable.Print.Enums
{
    // Stored as a number in ConfiguracaoComanda.ModeloCodigo.
    public enum BarCodeType
    {
        Ean13 = 0,
        Code128 = 1
    }
}
