/*
 * Login and password copied from the Menew configuration; RpcMenew serializes them as the body of
 * the autenticar request.
 */
using Dominio.Integracoes.Menew.Entidades;

namespace Dominio.Integracoes.Menew.Commands
{
    public class LoginCommand
    {
        public LoginCommand(ConfiguracaoMenewEntity configuracao)
        {
            Login = configuracao.Login;
            Senha = configuracao.Senha;
        }

        public string Login { get; }

        public string Senha { get; }
    }
}
