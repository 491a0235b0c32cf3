/*
 * Maps PrecoEntity to the Precos table. Its Id is supplied by code, never by the database. Titulo
 * is required and capped at 200 characters, TituloAVontade is optional with the same cap, and Tara
 * is required. HorarioAtual is not stored.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Cadastro.Preco.Entidades;

namespace Dominio.EntityFramework.Cadastro.Preco.Configuration
{
    public static class PrecoConfiguration
    {
        public static DbModelBuilder AddPrecoConfiguration(this DbModelBuilder modelBuilder)
        {
            var entityTypeConfiguration = modelBuilder.Entity<PrecoEntity>();
            entityTypeConfiguration.ToTable("Precos");
            entityTypeConfiguration.HasKey(e => e.Id);
            entityTypeConfiguration.Property(e => e.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            entityTypeConfiguration.Property(e => e.Titulo).HasMaxLength(200).IsRequired();
            entityTypeConfiguration.Property(e => e.TituloAVontade).HasMaxLength(200);
            entityTypeConfiguration.Property(e => e.Tara).IsRequired();
            entityTypeConfiguration.Ignore(e => e.HorarioAtual);

            return modelBuilder;
        }
    }
}
