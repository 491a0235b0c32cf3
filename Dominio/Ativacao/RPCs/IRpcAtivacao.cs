using Dominio.Ativacao.Entidades;
using Dominio.Cadastro.Empresa.Entidades;

namespace Dominio.Ativacao.RPCs
{
    public interface IRpcAtivacao
    {
        /// <summary>
        /// Consulta no servidor de licenças a licença da máquina <paramref name="id"/> (FingerPrint.Id);
        /// devolve null quando o servidor não a concede.
        /// </summary>
        AtivacaoEntity ConsultarAtivacao(string id, EmpresaEntity empresa);
    }
}
