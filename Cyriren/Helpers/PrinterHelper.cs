/*
 * The names of the printers installed in Windows (offered on the printer settings screen).
 */
namespace Cyriren.Helpers
{
    using System.Collections.Generic;
    using System.Drawing.Printing;
    using System.Linq;

    public static class PrinterHelper
    {
        public static List<string> InstalledPrinters()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }
    }
}
