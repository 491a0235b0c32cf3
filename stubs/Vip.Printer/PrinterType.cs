// Stand-in for the Vip.Printer library (not served on NuGet): the printer types Cyriren names.
namespace Vip.Printer.Enums
{
    public enum PrinterType
    {
        Epson,
        Bematech,
        Daruma
    }
}
