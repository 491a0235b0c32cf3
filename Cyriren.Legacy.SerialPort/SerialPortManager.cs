/*
 * Keeps one shared SerialPort per port name in a static registry, creating it on first lookup, and
 * runs every operation under one lock. Open applies the command's line settings only to a port
 * that is not yet open, while Write and ReadExisting open a closed port with whatever settings the
 * instance already holds. Close closes the port and drops it from the registry, so the next call
 * starts from a new instance.
 */
using System.Collections.Generic;
using System.IO.Ports;

namespace Cyriren.Legacy.SerialPort
{
    public static class SerialPortManager
    {
        private static readonly object Lock = new object();

        private static readonly Dictionary<string, System.IO.Ports.SerialPort> SerialPorts = 
            new Dictionary<string, System.IO.Ports.SerialPort>();

        private static System.IO.Ports.SerialPort Get(string portName)
        {
            lock (Lock)
            {
                if(SerialPorts.TryGetValue(portName, out System.IO.Ports.SerialPort port))
                {
                    return port;
                }

                var newPort = new System.IO.Ports.SerialPort
                {
                    PortName = portName
                };

                SerialPorts.Add(portName, newPort);
                return SerialPorts[portName];
            }
        }

        public static void Open(Commands.OpenPortCommand command)
        {
            lock (Lock)
            {
                // Get takes the same lock again; Monitor locks are reentrant on one thread, so
                // this nesting does not block.
                var port = Get(command.PortName);
                // An already-open port keeps its earlier settings, and the command's values are
                // ignored.
                if(port.IsOpen)
                {
                    return;
                }

                port.Parity = command.Parity;
                port.BaudRate = command.BaudRate;
                port.DataBits = command.DataBits;
                port.StopBits = command.StopBits;
                port.Open();
            }
        }

        public static void Close(string portName)
        {
            lock (Lock)
            {
                var port = Get(portName);

                if (port.IsOpen)
                {
                    port.Close();
                }

                // After removal, a later Get builds a new unopened instance; closing an unknown
                // name first creates one only to remove it.
                SerialPorts.Remove(portName);
            }
        }

        public static void Write(string portName, string message)
        {
            lock (Lock)
            {
                var port = Get(portName);
                if (!port.IsOpen)
                {
                    port.Open();
                }

                port.Write(message);
            }
        }

        public static string ReadExisting(string portName)
        {
            lock (Lock)
            {
                var port = Get(portName);
                if (!port.IsOpen)
                {
                    port.Open();
                }

                return port.ReadExisting();
            }
        }
    }
}
