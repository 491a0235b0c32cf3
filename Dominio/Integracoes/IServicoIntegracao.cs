/*
 * Contract that hands one weighing to the program's external integrations in a single call.
 */
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Integracoes
{
    public interface IServicoIntegracao
    {
        void RealizarIntegracoes(PesagemEntity pesagem);
    }
}
