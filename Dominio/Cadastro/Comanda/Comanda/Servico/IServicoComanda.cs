/*
 * Prints a ticket described by a ComandaModel.
 */
using Dominio.Cadastro.Comanda.Comanda.Model;

namespace Dominio.Cadastro.Comanda.Comanda.Servico
{
    public interface IServicoComanda
    {
        void Imprimir(ComandaModel comanda);
    }
}
