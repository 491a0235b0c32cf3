/*
 * Service contract that saves one weighing entity.
 */
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Operacional.Pesagem.Servicos
{
    public interface IServicoPesagem
    {
        void Salvar(PesagemEntity entity);
    }
}
