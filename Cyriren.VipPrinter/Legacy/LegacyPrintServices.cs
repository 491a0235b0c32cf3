using Cyriren.VipPrinter.Services;
using Vip.Printer.Enums;

// The Bematech, Elgin and Epson printers on USB, network, serial or parallel ports print through the same ESC/POS
// service as the installed printers, with the command set of their type (Elgin's is Epson's).
namespace Cyriren.Legacy.Bematech.Services
{
    public class BematechPrintService : VipPrinterPrintService
    {
        public BematechPrintService() : base(PrinterType.Bematech)
        {
        }
    }
}

namespace Cyriren.Legacy.Elgin.Services
{
    public class ElginPrintService : VipPrinterPrintService
    {
        public ElginPrintService() : base(PrinterType.Epson)
        {
        }
    }
}

namespace Cyriren.Legacy.Epson.Services
{
    public class EpsonPrintService : VipPrinterPrintService
    {
        public EpsonPrintService() : base(PrinterType.Epson)
        {
        }
    }
}
