/*
 * Maps ProdutoAdicionalComandaEntity to the ConfiguracaoComandaProdutosAdicionais table, whose
 * name differs from the entity's name. The key is an Id supplied by the application, and Descricao
 * is required with at most 50 characters. The builder is returned for chaining.
 */
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Dominio.EntityFramework.Cadastro.Comanda.ProdutoAdicional.Configuration
{
    public static class ProdutoAdicionalComandaConfiguration
    {
        public static DbModelBuilder AddProdutoAdicionalComandaConfiguration(this DbModelBuilder modelBuilder)
        {
            // Mapeamento da classe
            var config = modelBuilder.Entity<ProdutoAdicionalComandaEntity>();

            // Tabela do banco de dados
            config.ToTable("ConfiguracaoComandaProdutosAdicionais");

            // Chave primária
            config.HasKey(e => e.Id);
            // The key is not generated by the database, so it must be assigned before insert.
            config.Property(e => e.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Atributos
            config.Property(e => e.Descricao)
                  .IsRequired()
                  .HasMaxLength(50);

            // The column is nullable, so an additional product can be stored without a unit price.
            config.Property(e => e.ValorUnitario)
                  .IsOptional();

            return modelBuilder;
        }
    }
}
