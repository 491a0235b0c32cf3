/*
 * Tells Entity Framework 6 how ComplementoComandaEntity maps to the ComplementoComanda table. It
 * sets the key, a required Titulo of at most 200 characters, and a required Template with no
 * length cap set here. The same builder is returned so configuration calls can be chained.
 */
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Dominio.EntityFramework.Cadastro.Comanda.Complemento.Configuration
{
    public static class ComplementoComandaConfiguration
    {
        public static DbModelBuilder AddComplementoComandaConfiguration(this DbModelBuilder modelBuilder)
        {
            // Mapeamento da classe
            var config = modelBuilder.Entity<ComplementoComandaEntity>();

            // Tabela do banco de dados
            config.ToTable("ComplementoComanda");

            // Chave primária
            config.HasKey(e => e.Id);
            // The database does not generate the key, so each new entity must carry its Id before
            // it is inserted.
            config.Property(e => e.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Atributos
            config.Property(e => e.Titulo)
                .HasMaxLength(200)
                .IsRequired();

            config.Property(e => e.Template)
                .IsRequired();

            return modelBuilder;
        }
    }
}
