/*
 * Maps the comanda configuration: each one requires a ModeloComanda, linked through
 * ModeloComandaId, and owns additional products that must each point back to it through
 * ConfiguracaoComandaId.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;

namespace Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Configuration
{
    public static class ConfiguracaoComandaConfiguration
    {
        public static DbModelBuilder AddConfiguracaoComandaConfiguration(this DbModelBuilder modelBuilder)
        {
            // Model ConfiguracaoComandaEntity
            var config = modelBuilder.Entity<ConfiguracaoComandaEntity>();
            config.ToTable("ConfiguracaoComanda");

            config.HasKey(e => e.Id);
            // The Id is assigned by the application, not generated by the database.
            config.Property(e => e.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            config.HasRequired(e => e.ModeloComanda).WithMany(e => e.ConfiguracoesComanda)
                .HasForeignKey(e => e.ModeloComandaId);

            config.HasMany(e => e.ProdutosAdicionaisComanda)
                .WithRequired(e => e.ConfiguracaoComanda)
                .HasForeignKey(e => e.ConfiguracaoComandaId);

            // The footer message is limited to 200 characters.
            config.Property(e => e.MensagemRodape).HasMaxLength(200);

            return modelBuilder;
        }
    }
}
