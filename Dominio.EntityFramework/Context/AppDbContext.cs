/*
 * An EF6 context that exposes each table as a DbSet and also acts as the unit of work:
 * repositories stage changes on it and Commit writes them with SaveChanges. Building a context
 * first runs the SQLite column and table migrations, which happens once per process. Building the
 * model registers the SQLite create-if-missing initializer, which seeds a new database, and then
 * applies each entity's Fluent API mapping.
 */
using System.Data.Entity;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Cyriren.Legacy.UnitOfWork;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Configuration;
using Dominio.EntityFramework.Cadastro.Comanda.Modelo.Configuration;
using Dominio.EntityFramework.Context.Migrations;
using Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Configuration;
using Dominio.EntityFramework.Cadastro.Empresa.Configuration;
using Dominio.EntityFramework.Cadastro.Frase.Configuration;
using Dominio.EntityFramework.Cadastro.Preco.Configuration;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Configuration;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.EntityFramework.Operacional.Pesagem.Configuration;
using SQLite.CodeFirst;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using Dominio.EntityFramework.Cadastro.Comanda.ProdutoAdicional.Configuration;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Configuration;
using Dominio.EntityFramework.Cadastro.Comanda.Complemento.Configuration;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Ativacao.Entidades;
using Dominio.PermissaoAcesso.Entidades;
using Dominio.Parametro.Entidades;
using Dominio.EntityFramework.Ativacao.Configuration;
using Dominio.EntityFramework.PermisaoAcesso.Configuration;
using Dominio.EntityFramework.Parametro.Configuration;
using Dominio.Integracoes.Menew.Entidades;
using Dominio.EntityFramework.Integracoes.Menew.Configuration;

namespace Dominio.EntityFramework.Context
{
    public class AppDbContext : DbContext, IUnitOfWork
    {
        /// <summary>
        /// Runs before the model is used, so an existing database gains the columns and tables the
        /// mapping expects. The static flag in DatabaseMigrations stops later contexts from
        /// repeating this.
        /// </summary>
        public AppDbContext()
        {
            Database.RunMigrations();
        }

        /// <summary>
        /// Property names here only name the sets; table names come from the mapping calls, for
        /// example ToTable("ConfiguracaoTerminal").
        /// </summary>
        public DbSet<ConfiguracaoBalancaEntity> ConfiguracaoBalanca { get; set; }
        public DbSet<ModeloComandaEntity> ModelosComandas { get; set; }
        public DbSet<ConfiguracaoComandaEntity> ConfiguracaoComanda { get; set; }
        public DbSet<ComplementoComandaEntity> ComplementoComanda { get; set; }
        public DbSet<EmpresaEntity> Empresa { get; set; }
        public DbSet<FraseEntity> Frases { get; set; }
        public DbSet<ConfiguracaoImpressoraEntity> ConfiguracaoImpressora { get; set; }
        public DbSet<ConfiguracaoTerminalEntity> ConfiguracaoTerminal { get; set; }
        public DbSet<PrecoEntity> Precos { get; set; }
        public DbSet<PrecoHorarioEntity> PrecosHorarios { get; set; }
        public DbSet<PesagemEntity> Pesagens { get; set; }
        public DbSet<AtivacaoEntity> Ativacao { get; set; }
        public DbSet<PermissaoAcessoEntity> PermissaoAcesso { get; set; }
        public DbSet<ParametroEntity> Parametro { get; set; }
        public DbSet<ConfiguracaoMenewEntity> ConfiguracaoMenew { get; set; }

        /// <summary>
        /// This is the single write point. Repository methods only add, remove or change tracked
        /// entities.
        /// </summary>
        public void Commit()
        {
            SaveChanges();
        }

        /// <summary>
        /// EF6 builds the model once per context type, so the initializer is registered at that
        /// moment. It receives the same builder so SQLite.CodeFirst can create tables from this
        /// mapping.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            Database.SetInitializer(new AppDbInitializer(modelBuilder));

            // Each extension returns the same builder, which lets the calls chain. An entity with
            // no mapping call falls back to EF conventions, so a new DbSet needs its own call
            // added here.
            modelBuilder
                .AddConfiguracaoMenewConfiguration()
                .AddParametroConfiguration()
                .AddAtivacaoConfiguration()
                .AddPermissaoAcessoConfiguration()
                .AddPesagemConfiguration()
                .AddConfiguracaoTerminalConfiguration()
                .AddImpressoraConfiguration()
                .AddProdutoAdicionalComandaConfiguration()
                .AddConfiguracaoComandaConfiguration()
                .AddComplementoComandaConfiguration()
                .AddModeloComandaConfiguration()
                .AddBalancaConfiguration()
                .AddEmpresaConfiguration()
                .AddPrecoHorarioConfiguration()
                .AddPrecoConfiguration()
                .AddFraseConfiguration();
            
            base.OnModelCreating(modelBuilder);
        }
    }
}
