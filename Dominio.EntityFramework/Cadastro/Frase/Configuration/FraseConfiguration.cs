/*
 * Maps FraseEntity to the Frases table with Id as its key. Descricao is capped at 200 characters
 * and stays optional, while Autor is capped at 100 and required. The builder is returned so calls
 * can be chained.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Frase.Configuration
{
    public static class FraseConfiguration
    {
        public static DbModelBuilder AddFraseConfiguration(this DbModelBuilder modelBuilder)
        {
            var entityTypeConfiguration = modelBuilder.Entity<FraseEntity>();
            entityTypeConfiguration.ToTable("Frases");
            entityTypeConfiguration.HasKey(e => e.Id);
            entityTypeConfiguration.Property(e => e.Descricao).HasMaxLength(200);
            entityTypeConfiguration.Property(e => e.Autor).HasMaxLength(100).IsRequired();

            return modelBuilder;
        }
    }
}
