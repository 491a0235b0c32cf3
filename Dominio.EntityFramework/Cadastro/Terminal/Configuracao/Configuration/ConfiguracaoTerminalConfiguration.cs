/*
 * Maps the terminal configuration entity to the ConfiguracaoTerminal table. The Id key is written
 * by the application instead of being generated by the database. The three phrases are required
 * and limited to 200 characters, while the custom audio file names and audio data are optional.
 * The builder is returned so AppDbContext can chain this with the other mappings.
 */
using Dominio.Cadastro.Frase.Entidades;
using System.Data.Entity;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Configuration
{
    public static class ConfiguracaoTerminalConfiguration
    {
        public static DbModelBuilder AddConfiguracaoTerminalConfiguration(this DbModelBuilder modelBuilder)
        {
            var entityBuilder = modelBuilder.Entity<ConfiguracaoTerminalEntity>();

            entityBuilder.ToTable("ConfiguracaoTerminal");

            entityBuilder.HasKey(e => e.Id);
            entityBuilder.Property(e => e.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            entityBuilder.Property(e => e.FraseInicial)
                .IsRequired()
                .HasMaxLength(200);

            entityBuilder.Property(e => e.FrasePesagem)
                .IsRequired()
                .HasMaxLength(200);

            entityBuilder.Property(e => e.FraseFinal)
                .IsRequired()
                .HasMaxLength(200);

            // The 260-character width matches the NVARCHAR (260) column that DatabaseMigrations
            // adds to databases that already exist.
            entityBuilder.Property(e => e.NomeArquivoAudioPesagemCustomizado)
                .IsOptional()
                .HasMaxLength(260);

            entityBuilder.Property(e => e.AudioPesagemCustomizado)
                .IsOptional();

            entityBuilder.Property(e => e.NomeArquivoAudioFinalCustomizado)
                .IsOptional()
                .HasMaxLength(260);

            entityBuilder.Property(e => e.AudioFinalCustomizado)
                .IsOptional();

            return modelBuilder;
        }
    }
}
