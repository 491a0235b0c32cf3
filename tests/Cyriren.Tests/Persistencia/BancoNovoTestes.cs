/*
 * Opens a context on the test database and checks the initial data it is created with: templates,
 * complements, each configuration, phrases and the default price.
 */
using System.Linq;
using Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Repositorios;
using Dominio.EntityFramework.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.EntityFramework.Cadastro.Comanda.Modelo.Repositorios;
using Dominio.EntityFramework.Cadastro.Frase.Repositorios;
using Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.EntityFramework.Cadastro.Preco.Repositorios;
using Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Repositorios;
using Xunit;

namespace Cyriren.Tests.Persistencia
{
    /// <summary>
    /// Tests in the Persistencia collection run one at a time, since they share the one database.
    /// </summary>
    [Collection("Persistencia")]
    public class BancoNovoTestes
    {
        [Fact]
        public void NovoBanco_CriadoComDadosIniciais()
        {
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                // Assert.Equal on sequences compares order too, so ObterLista must return exactly
                // these seven titles in this sequence.
                Assert.Equal(new[] { "Modelo 01", "Modelo 02", "Modelo 03", "Modelo 04", "Modelo 05", "Modelo 06", "Modelo 07" },
                    new RepositorioModeloComandaEntityFramework(contexto).ObterLista().Select(m => m.Titulo));
                // Counts only the complements whose Template is neither null nor empty.
                Assert.Equal(5, new RepositorioComplementoComandaEntityFramework(contexto).ObterLista().Count(c => !string.IsNullOrEmpty(c.Template)));

                var configuracaoComanda = new RepositorioConfiguracaoComandaEntityFramework(contexto).ObterConfiguracaoComanda();
                Assert.NotNull(configuracaoComanda.ModeloComanda);

                Assert.NotNull(new RepositorioConfiguracaoBalancaEntityFramework(contexto).ObterConfiguracaoBalanca());
                Assert.NotNull(new RepositorioConfiguracaoImpressoraEntityFramework(contexto).ObterConfiguracaoImpressora());
                Assert.Equal("Coloque o prato", new RepositorioConfiguracaoTerminalEntityFramework(contexto).ObterConfiguracaoTerminal().FraseInicial);
                // Passes true to ObterLista and checks that one known phrase is among the results.
                Assert.Contains(new RepositorioFraseEntityFramework(contexto).ObterLista(true), f => f.Descricao == "Saco vazio não para em pé.");

                var preco = new RepositorioPrecoEntityFramework(contexto).ObterPrecoPadrao();
                // In the seeded default price, PrecoEspecial2 equals PrecoComum, both 49.90.
                Assert.Equal(("Refeição", 49.90m, 49.90m), (preco.Titulo, preco.PrecoComum, preco.PrecoEspecial2));
            }
        }
    }
}
