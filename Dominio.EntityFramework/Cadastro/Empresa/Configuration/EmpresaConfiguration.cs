/*
 * Maps EmpresaEntity to the Empresa table. It sets an Id key supplied by the application, required
 * address fields with length caps, optional phone, email, site and LogoComanda columns, and two
 * members that are left out of persistence. The builder is returned for chaining.
 */
using Dominio.Cadastro.Empresa.Entidades;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Dominio.EntityFramework.Cadastro.Empresa.Configuration
{
    public static class EmpresaConfiguration
    {
        public static DbModelBuilder AddEmpresaConfiguration(this DbModelBuilder modelBuilder)
        {
            // Mapeamento da classe
            var config = modelBuilder.Entity<EmpresaEntity>();

            // Tabela do banco de dados
            config.ToTable("Empresa");

            // Chave primária
            config.HasKey(e => e.Id);
            config.Property(e => e.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Atributos
            config.Property(e => e.Nome).IsRequired().HasMaxLength(200);
            config.Property(e => e.Cidade).IsRequired().HasMaxLength(100);
            // Two characters fit a state abbreviation such as the seeded "SP".
            config.Property(e => e.Estado).IsRequired().HasMaxLength(2);
            config.Property(e => e.Endereco).IsRequired().HasMaxLength(200);
            config.Property(e => e.EnderecoNumero).IsRequired().HasMaxLength(50);
            config.Property(e => e.Bairro).IsRequired().HasMaxLength(200);
            // Unlike the other address fields, Cep gets no length cap here.
            config.Property(e => e.Cep).IsRequired();
            config.Property(e => e.Telefone).HasMaxLength(50);
            config.Property(e => e.Celular).HasMaxLength(50);

            // Ignorando campos não persistidos no banco de dados
            config.Ignore(e => e.ContatoEmpresa);
            // ContatoEmpresa and PossuiAlgumContato get no columns, so the context neither saves
            // nor loads their values.
            config.Ignore(e => e.PossuiAlgumContato);

            config.Property(e => e.Email).HasMaxLength(150);
            config.Property(e => e.Site).HasMaxLength(300);

            // The column is optional, so a company can be saved without a logo.
            config.Property(e => e.LogoComanda).IsOptional();

            return modelBuilder;
        }
    }
}
