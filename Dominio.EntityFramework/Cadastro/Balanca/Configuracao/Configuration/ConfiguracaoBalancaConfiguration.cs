/*
 * Maps the scale configuration entity to the ConfiguracaoBalanca table with an
 * application-assigned Id, marks five settings as required, and keeps CaractereComunicacao out of
 * the table.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;

namespace Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Configuration
{
    public static class ConfiguracaoBalancaConfiguration
    {
        public static DbModelBuilder AddBalancaConfiguration(this DbModelBuilder modelBuilder)
        {
            var config = modelBuilder.Entity<ConfiguracaoBalancaEntity>();
            config.ToTable("ConfiguracaoBalanca");
            //Model
            config.HasKey(e => e.Id);
            config.Property(e => e.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // IsRequired makes these columns non-nullable in the generated schema.
            config.Property(e => e.Porta).IsRequired();
            config.Property(e => e.QuantidadeAfericoesNecessarias).IsRequired();
            config.Property(e => e.IntervaloAfericoes).IsRequired();
            config.Property(e => e.TaraPrato).IsRequired();
            config.Property(e => e.PesoMinimo).IsRequired();

            // Not mapped, so its value is never written to or read from the database.
            config.Ignore(e => e.CaractereComunicacao);

            return modelBuilder;
        }
    }
}
