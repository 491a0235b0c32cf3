/*
 * Saves a ticket add-on through the service layer.
 */
using Dominio.Cadastro.Comanda.Complemento.Entidades;

namespace Dominio.Cadastro.Comanda.Complemento.Servicos
{
    public interface IServicoComplementoComanda
    {
        void Salvar(ComplementoComandaEntity entity);
    }
}
