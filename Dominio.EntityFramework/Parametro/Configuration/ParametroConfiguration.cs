/*
 * Maps parameters to the Parametro table, keyed by the string Chave, which the caller supplies and
 * which holds at most 50 characters. Valor is required, so a parameter whose value is null is
 * rejected when saved.
 */
using System.Data.Entity;
using Dominio.Parametro.Entidades;

namespace Dominio.EntityFramework.Parametro.Configuration
{
    public static class ParametroConfiguration
    {
        public static DbModelBuilder AddParametroConfiguration(this DbModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<ParametroEntity>();
            entity.ToTable("Parametro");
            entity.HasKey(e => e.Chave);
            entity.Property(e => e.Chave).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            entity.Property(e => e.Chave).IsRequired().HasMaxLength(50);
            entity.Property(e => e.Valor).IsRequired();

            return modelBuilder;
        }
    }
}
