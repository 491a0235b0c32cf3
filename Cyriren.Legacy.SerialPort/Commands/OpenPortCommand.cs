/*
 * The serial port settings, in System.IO.Ports types, needed to open a port by name.
 */
using System.IO.Ports;

namespace Cyriren.Legacy.SerialPort.Commands
{
    public class OpenPortCommand
    {
        public string PortName { get; set; }

        public Parity Parity { get; set; }

        public int BaudRate { get; set; }

        public int DataBits { get; set; }

        public StopBits StopBits { get; set; }
    }
}
