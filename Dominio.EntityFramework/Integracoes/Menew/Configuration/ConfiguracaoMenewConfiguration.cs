/*
 * Registers the Entity Framework mapping for the Menew configuration entity: its table, a key the
 * caller assigns, and a 200-character limit on each of the three text columns. It returns the
 * builder so these registrations can be chained.
 */
using System.Data.Entity;
using Dominio.Integracoes.Menew.Entidades;

namespace Dominio.EntityFramework.Integracoes.Menew.Configuration
{
    public static class ConfiguracaoMenewConfiguration
    {
        public static DbModelBuilder AddConfiguracaoMenewConfiguration(this DbModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ConfiguracaoMenewEntity>();
            entity.ToTable("ConfiguracaoMenew");
            entity.HasKey(e => e.Id);
            // The database never generates Id, so the entity must carry its own value before it is
            // inserted.
            entity.Property(e => e.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            entity.Property(e => e.Login).HasMaxLength(200);
            entity.Property(e => e.Senha).HasMaxLength(200);
            entity.Property(e => e.Store).HasMaxLength(200);

            return modelBuilder;
        }
    }
}
