/*
 * Sends one weighing through the integration service to a local Menew server process and checks
 * what that server recorded. The server is given the accepted login and password plus a temp file.
 * After stopping the server, the test reads that file as one JSON object per line. A correct
 * password yields exactly one product line, while a wrong one lets HttpRequestException escape
 * RealizarIntegracoes and leaves the file empty.
 */
using System;
using System.IO;
using System.Net.Http;
using Dominio.Integracoes;
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Integracoes.Menew.Repositorios;
using Dominio.Integracoes.Menew.RPCs;
using Dominio.Integracoes.Menew.Servicos;
using Dominio.Integracoes.Menew.Validators;
using Dominio.Operacional.Pesagem.Entidades;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Cyriren.Tests.Servidores
{
    // A weighing through ServicoIntegracao -> ServicoConfiguracaoMenew -> RpcMenew to the stand-in (stubs/ServidorMenew).
    public class MenewTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file empty, so ReadAllLines returns no lines when nothing
        /// was posted; Dispose deletes it after each test.
        /// </summary>
        private readonly string _produtos = Path.GetTempFileName();

        public void Dispose() => File.Delete(_produtos);

        // Menew disabled (nothing sent) is covered by Dominio/IntegracaoTests.
        [Fact]
        public void PesagemIntegradaChegaAoMenew()
        {
            using (new Servidor("ServidorMenew", "MenewApiUrl", "loja", "segredo", _produtos))
                Integrar(new ConfiguracaoMenewEntity { Habilitado = true, Login = "loja", Senha = "segredo", Store = "42" });

            var produto = JObject.Parse(Assert.Single(File.ReadAllLines(_produtos)));
            // Store comes from the configuration, Comanda and Codigo from the weighing's Numero
            // and Codigo, and Total is 50 × 0.5 = 25.
            Assert.Equal(("42", 15, 7, "Refeição", 0.5m, 50m, 25m),
                         ((string)produto["Store"], (int)produto["Comanda"], (int)produto["Codigo"], (string)produto["Descricao"],
                          (decimal)produto["Quantidade"], (decimal)produto["ValorUnitario"], (decimal)produto["Total"]));
        }

        [Fact]
        public void SenhaErradaERecusada()
        {
            using (new Servidor("ServidorMenew", "MenewApiUrl", "loja", "segredo", _produtos))
                Assert.Throws<HttpRequestException>(() =>
                    Integrar(new ConfiguracaoMenewEntity { Habilitado = true, Login = "loja", Senha = "errada", Store = "42" }));

            Assert.Empty(File.ReadAllLines(_produtos));
        }

        private static void Integrar(ConfiguracaoMenewEntity configuracao)
        {
            var servico = new ServicoConfiguracaoMenew(new ConfiguracaoMenewEntityValidator(), new Configuracao(configuracao), new RpcMenew());
            new ServicoIntegracao(servico).RealizarIntegracoes(new PesagemEntity
                { Numero = 15, Codigo = 7, Descricao = "Refeição", ValorUnitario = 50m, Quantidade = 0.5m, PesoAferido = 0.5m });
        }

        /// <summary>
        /// Returns the configuration it was built with, and Salvar discards its argument, so the
        /// test configuration stays as given.
        /// </summary>
        private class Configuracao : IRepositorioConfiguracaoMenew
        {
            private readonly ConfiguracaoMenewEntity _configuracao;

            public Configuracao(ConfiguracaoMenewEntity configuracao) => _configuracao = configuracao;

            public ConfiguracaoMenewEntity ObterConfiguracaoMenew() => _configuracao;

            public void Salvar(ConfiguracaoMenewEntity entity) { }
        }
    }
}
