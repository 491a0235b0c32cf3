/*
 * Maps PrecoHorarioEntity to the PrecosHorarios table, with an Id supplied by code and the Horario
 * property left unstored. Each horario needs a Preco through PrecoId, and deleting a Preco also
 * deletes its horarios.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Cadastro.Preco.Entidades;

namespace Dominio.EntityFramework.Cadastro.Preco.Configuration
{
    public static class PrecoHorarioConfiguration
    {
        public static DbModelBuilder AddPrecoHorarioConfiguration(this DbModelBuilder modelBuilder)
        {
            var entityTypeConfiguration = modelBuilder.Entity<PrecoHorarioEntity>();
            entityTypeConfiguration.ToTable("PrecosHorarios");
            entityTypeConfiguration.HasKey(e => e.Id);
            entityTypeConfiguration.Property(e => e.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            entityTypeConfiguration.Ignore(e => e.Horario);
            entityTypeConfiguration.HasRequired(s => s.Preco).WithMany(g => g.Horarios).HasForeignKey(s => s.PrecoId).WillCascadeOnDelete();

            return modelBuilder;
        }
    }
}
