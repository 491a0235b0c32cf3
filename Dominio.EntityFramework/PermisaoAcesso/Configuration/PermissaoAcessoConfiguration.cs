/*
 * Maps the access-permission entity to the PermissaoAcesso table with a caller-assigned Id. The
 * repository stores both passwords encrypted, so the 5000-character limit applies to the encrypted
 * text.
 */
using System.Data.Entity;
using Dominio.PermissaoAcesso.Entidades;

namespace Dominio.EntityFramework.PermisaoAcesso.Configuration
{
    public static class PermissaoAcessoConfiguration
    {
        public static DbModelBuilder AddPermissaoAcessoConfiguration(this DbModelBuilder modelBuilder)
        {
            var entity = modelBuilder.Entity<PermissaoAcessoEntity>();
            entity.ToTable("PermissaoAcesso");
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            entity.Property(e => e.SenhaAdmin).HasMaxLength(5000);
            entity.Property(e => e.SenhaGerente).HasMaxLength(5000);

            return modelBuilder;
        }
    }
}
