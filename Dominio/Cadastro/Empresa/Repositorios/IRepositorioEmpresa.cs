/*
 * Persistence contract for the company record, read without any key and saved whole.
 */
using Dominio.Cadastro.Empresa.Entidades;

namespace Dominio.Cadastro.Empresa.Repositorios
{
    public interface IRepositorioEmpresa
    {
        EmpresaEntity ObterEmpresa();
        void Salvar(EmpresaEntity entity);
    }
}
