/*
 * Fills a newly created SQLite database by running a fixed list of per-area initializers against
 * one context, in array order, and then calling the base Seed.
 */
using System.Data.Entity;
using Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Initializer;
using Dominio.EntityFramework.Cadastro.Comanda.Modelo.Initializer;
using Dominio.EntityFramework.Cadastro.Empresa.Initializer;
using Dominio.EntityFramework.Cadastro.Frase.Initializer;
using Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Initializer;
using Dominio.EntityFramework.Cadastro.Preco.Initializer;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Initializer;
using Dominio.EntityFramework.Operacional.Pesagem.Initializer;
using SQLite.CodeFirst;
using Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Initializer;
using Dominio.EntityFramework.Cadastro.Comanda.Complemento.Initializer;
using Dominio.EntityFramework.Integracoes.Menew.Initializer;

namespace Dominio.EntityFramework.Context
{
    public class AppDbInitializer : SqliteCreateDatabaseIfNotExists<AppDbContext>
    {
        public AppDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder) { }

        protected override void Seed(AppDbContext context)
        {
            // Initializers run in array order. The price and terminal initializers skip their
            // tables when rows already exist.
            var initializers = new IInitializer[]
            {
                new EmpresaInitializer(),
                new FraseInitializer(),
                new PrecoInitializer(),
                new ModeloComandaInitializer(),
                new ComplementoComandaInitializer(),
                new ConfiguracaoComandaInitializer(),
                new ConfiguracaoBalancaInitializer(),
                new ConfiguracaoImpressoraInitializer(),
                new ConfiguracaoTerminalInitializer(),
                new PesagemInitializer(),
                new ConfiguracaoMenewInitializer()
            };

            foreach (var initializer in initializers)
            {
                initializer.Run(context);
            }

            // PrecoInitializer and ConfiguracaoTerminalInitializer only add entities to the
            // context and never call SaveChanges themselves.
            base.Seed(context);
        }
    }
}
