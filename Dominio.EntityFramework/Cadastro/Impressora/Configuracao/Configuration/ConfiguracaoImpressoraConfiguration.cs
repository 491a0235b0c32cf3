/*
 * Maps ConfiguracaoImpressoraEntity to the ConfiguracaoImpressora table. Its Id is never generated
 * by the database, so it must come from code. Ip is capped at 15 characters, which fits a dotted
 * IPv4 address such as 255.255.255.255. Porta is capped at 200, and PortName is not stored.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;

namespace Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Configuration
{
    public static class ConfiguracaoImpressoraConfiguration
    {
        public static DbModelBuilder AddImpressoraConfiguration(this DbModelBuilder modelBuilder)
        {
            var entityTypeConfiguration = modelBuilder.Entity<ConfiguracaoImpressoraEntity>();
            entityTypeConfiguration.ToTable("ConfiguracaoImpressora");
            entityTypeConfiguration.HasKey(e => e.Id);
            entityTypeConfiguration.Property(e => e.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            entityTypeConfiguration.Property(e => e.Ip).HasMaxLength(15);
            entityTypeConfiguration.Property(e => e.Porta).HasMaxLength(200);
            entityTypeConfiguration.Ignore(e => e.PortName);

            return modelBuilder;
        }
    }
}
