/*
 * Translates a saved scale configuration into the serial-port open command, copying port name,
 * parity, baud rate, data bits and stop bits.
 */
using System.IO.Ports;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Cyriren.Legacy.SerialPort.Commands;

namespace Dominio.Cadastro.Balanca.Afericao.Adapters
{
    public class OpenPortCommandAdapter : OpenPortCommand
    {
        public OpenPortCommandAdapter(ConfiguracaoBalancaEntity configuracao)
        {
            PortName = configuracao.Porta.ToString().ToUpper();
            Parity = configuracao.Paridade;
            // The enums' underlying integers are used directly as the baud rate and data-bit
            // count.
            BaudRate = (int)configuracao.TaxaTransmissao;
            DataBits = (int)configuracao.DataBits;
            StopBits = configuracao.StopBits;
        }
    }
}
