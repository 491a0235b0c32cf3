/*
 * Serial ports COM1 to COM20 for the scale. The Description holds the port name in capitals, since
 * the member names are mixed case.
 */
using System.ComponentModel;

namespace Dominio.Cadastro.Balanca.Configuracao.Enum
{
    // O nome em maiúsculas é o nome da porta serial (COM1...).
    public enum Porta
    {
        /// <summary>
        /// There are no explicit values, so Com1 is 0 and Com n is n-1; inserting or reordering
        /// members changes what a stored number means.
        /// </summary>
        [Description("COM1")] Com1,
        [Description("COM2")] Com2,
        [Description("COM3")] Com3,
        [Description("COM4")] Com4,
        [Description("COM5")] Com5,
        [Description("COM6")] Com6,
        [Description("COM7")] Com7,
        [Description("COM8")] Com8,
        [Description("COM9")] Com9,
        [Description("COM10")] Com10,
        [Description("COM11")] Com11,
        [Description("COM12")] Com12,
        [Description("COM13")] Com13,
        [Description("COM14")] Com14,
        [Description("COM15")] Com15,
        [Description("COM16")] Com16,
        [Description("COM17")] Com17,
        [Description("COM18")] Com18,
        [Description("COM19")] Com19,
        [Description("COM20")] Com20
    }
}
