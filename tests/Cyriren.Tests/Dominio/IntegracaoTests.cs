/*
 * Checks that ServicoIntegracao makes no Menew call when the integration is disabled or the
 * pesagem has no Codigo. One fake object serves as both the configuration repository and the RPC
 * client, and counts every Autenticar and AdicionarProduto call.
 */
using Dominio.Integracoes;
using Dominio.Integracoes.Menew.Commands;
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Integracoes.Menew.Repositorios;
using Dominio.Integracoes.Menew.RPCs;
using Dominio.Integracoes.Menew.Servicos;
using Dominio.Integracoes.Menew.Validators;
using Dominio.Operacional.Pesagem.Entidades;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    public class IntegracaoTests
    {
        /// <summary>
        /// One case is disabled with code 7 and the other is enabled with a null code. Both expect
        /// zero calls, so not even authentication happens.
        /// </summary>
        [Theory]
        [InlineData(false, 7)]
        [InlineData(true, null)]
        public void PesagemNaoEEnviadaComMenewDesabilitadoOuSemCodigo(bool habilitado, int? codigo)
        {
            var menew = new Menew(new ConfiguracaoMenewEntity { Habilitado = habilitado, Login = "loja", Senha = "segredo", Store = "42" });
            // The fake is passed as both the repository and the RPC client.
            var servico = new ServicoConfiguracaoMenew(new ConfiguracaoMenewEntityValidator(), menew, menew);

            new ServicoIntegracao(servico).RealizarIntegracoes(new PesagemEntity { Numero = 3, Codigo = codigo, Descricao = "Refeição" });

            Assert.Equal(0, menew.Chamadas);
        }

        private class Menew : IRepositorioConfiguracaoMenew, IRpcMenew
        {
            private readonly ConfiguracaoMenewEntity _configuracao;
            /// <summary>
            /// Incremented by Autenticar and AdicionarProduto; Salvar does nothing.
            /// </summary>
            public int Chamadas;

            public Menew(ConfiguracaoMenewEntity configuracao) => _configuracao = configuracao;

            public ConfiguracaoMenewEntity ObterConfiguracaoMenew() => _configuracao;

            public void Salvar(ConfiguracaoMenewEntity entity) { }

            public AutenticacaoResponse Autenticar(LoginCommand command)
            {
                Chamadas++;
                return new AutenticacaoResponse { Token = "t" };
            }

            public void AdicionarProduto(AdicionarProdutoCommand command) => Chamadas++;
        }
    }
}
