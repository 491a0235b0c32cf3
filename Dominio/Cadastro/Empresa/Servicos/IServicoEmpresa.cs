/*
 * Domain-service contract for saving a company; ServicoEmpresa validates before persisting.
 */
using Dominio.Cadastro.Empresa.Entidades;

namespace Dominio.Cadastro.Empresa.Servicos
{
    public interface IServicoEmpresa
    {
        void Salvar(EmpresaEntity entity);
    }
}
