/*
 * Contract for saving a ModeloComandaEntity through the domain service layer.
 */
using Dominio.Cadastro.Comanda.Modelo.Entidades;

namespace Dominio.Cadastro.Comanda.Modelo.Servicos
{
    public interface IServicoModeloComanda
    {
        void Salvar(ModeloComandaEntity entity);
    }
}
