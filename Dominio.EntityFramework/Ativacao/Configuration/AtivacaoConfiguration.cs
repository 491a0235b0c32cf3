/*
 * Maps the activation entity to the Ativacao table, keyed by an Id the application supplies rather
 * than the database, with three members left out of the stored columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using Dominio.Ativacao.Entidades;

namespace Dominio.EntityFramework.Ativacao.Configuration
{
    public static class AtivacaoConfiguration
    {
        public static DbModelBuilder AddAtivacaoConfiguration(this DbModelBuilder modelBuilder)
        {
            //Model AtivacaoEntity
            var model = modelBuilder.Entity<AtivacaoEntity>();
            model.ToTable("Ativacao");
            //Model
            model.HasKey(e => e.Id);
            model.Property(e => e.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Ignored members get no column, so their values are never written to or read from the
            // database.
            model.Ignore(e => e.Expiracao);
            model.Ignore(e => e.LicencaVitalicia);
            model.Ignore(e => e.Valida);

            return modelBuilder;
        }
    }
}
