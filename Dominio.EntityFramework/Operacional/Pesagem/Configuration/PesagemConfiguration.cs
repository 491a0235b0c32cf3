/*
 * Maps weighings to the Pesagens table with a caller-assigned Id and a required description of at
 * most 200 characters. Total is ignored, so it has no column and cannot be used in database
 * queries; any sum over it must run in memory.
 */
using System.Data.Entity;
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.EntityFramework.Operacional.Pesagem.Configuration
{
    public static class PesagemConfiguration
    {
        public static DbModelBuilder AddPesagemConfiguration(this DbModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<PesagemEntity>();
            entity.ToTable("Pesagens");
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            entity.Property(e => e.Descricao).IsRequired().HasMaxLength(200);
            entity.Ignore(e => e.Total);

            return modelBuilder;
        }
    }
}
