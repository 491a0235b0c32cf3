/*
 * Contract for the two Menew API calls: authenticate, then add a product using the token returned.
 */
using Dominio.Integracoes.Menew.Commands;

namespace Dominio.Integracoes.Menew.RPCs
{
    public interface IRpcMenew
    {
        AutenticacaoResponse Autenticar(LoginCommand command);

        void AdicionarProduto(AdicionarProdutoCommand command);
    }
}
