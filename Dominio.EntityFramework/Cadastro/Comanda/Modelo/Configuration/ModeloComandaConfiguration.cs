/*
 * Maps ModeloComandaEntity to the ModeloComanda table for Entity Framework 6. The key is an Id
 * supplied by the application, Titulo is required with a 200-character cap, and Template is
 * required with no cap set here. The builder is returned for chaining.
 */
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Dominio.EntityFramework.Cadastro.Comanda.Modelo.Configuration
{
    public static class ModeloComandaConfiguration
    {
        public static DbModelBuilder AddModeloComandaConfiguration(this DbModelBuilder modelBuilder)
        {
            // Mapeamento da classe
            var config = modelBuilder.Entity<ModeloComandaEntity>();

            // Tabela do banco de dados
            config.ToTable("ModeloComanda");

            // Chave primária
            config.HasKey(e => e.Id);
            // With no database generation, each new template needs its Id set before it is
            // inserted.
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
