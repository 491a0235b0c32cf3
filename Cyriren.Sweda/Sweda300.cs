/*
 * Declares functions exported by the native SI300.DLL as static P/Invoke methods, covering port
 * setup, status queries, the cash drawer, and text, bitmap and XML printing. Each returns the
 * driver's int status code, and callers decide what counts as success, as SwedaPrintService does
 * with 1 from SI300_iImprimirTexto.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Cyriren.Sweda
{
    public static class Sweda300
    {

        /// <summary>
        /// Every import uses the cdecl convention, so the caller clears the arguments; a mismatch
        /// with how the DLL was built would corrupt the stack.
        /// </summary>
        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_eBuscarPortaVelocidade();

        /// <summary>
        /// ret is passed by reference so the native call can hand back a string in its place.
        /// </summary>
        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_rConsultaStatusImpressora(string indice, string retorno, ref string ret);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_rStatusGuilhotina();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_rStatusDocumento();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_fecharPorta();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regEnterFinal(string valor);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regTabulacao(string tab);

        /// <summary>
        /// A StringBuilder lets the native side write into a caller-sized buffer, so its capacity
        /// must be large enough before the call.
        /// </summary>
        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regPortaComunicacao(StringBuilder porta);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regCodePageAutomatico(string value);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_regModoGaveta(string status);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iAcionarGaveta();

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirTexto(string texto, int tamanho);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirImagem(string arq);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iCarregarBMPMemoria(string pszpath, int tipo);

        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirBMPMemoria();

        /// <summary>
        /// The bool argument is marshalled with the default four-byte Win32 BOOL layout.
        /// </summary>
        [DllImport("SI300.DLL", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SI300_iImprimirXML(string pszPath, string ptAutorizacao, string dhRecto, int tpCupom, string CIDTOKEN, string CSC, int viaEstabelecimento, bool Endereco);

    }
}
