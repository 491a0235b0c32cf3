/*
 * Domain-service contract for saving a price table; ServicoPreco validates first.
 */
using Dominio.Cadastro.Preco.Entidades;

namespace Dominio.Cadastro.Preco.Servicos
{
    public interface IServicoPreco
    {
        void Salvar(PrecoEntity entity);
    }
}
