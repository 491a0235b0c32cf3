/*
 * Keeps one access-permission row. The passwords are encrypted through PassworldManagerHelper on
 * save and decrypted into a model on read. The first row of the table is treated as the only one.
 * Salvar changes the entity it is given, so after the call its password fields hold the encrypted
 * text. Nothing is saved here; the caller commits the context.
 */
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Helper;
using Dominio.PermissaoAcesso.Models;
using Dominio.PermissaoAcesso.Repositorios;

namespace Dominio.EntityFramework.PermisaoAcesso.Repositorios
{
    public class RepositorioPermissaoAcessoEntityFramework : IRepositorioPermissaoAcesso
    {
        private readonly AppDbContext _appDbContext;

        public RepositorioPermissaoAcessoEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }
        
        public PermissaoAcessoModel ObterPermissaoAcesso()
        {
            var entity = _appDbContext.PermissaoAcesso.FirstOrDefault();
            
            var model = new PermissaoAcessoModel();
            if (entity == null)
            {
                // An empty table yields a model with default values instead of null.
                return model;
            }

            model.Id = entity.Id;
            model.UsarControleAcesso = entity.UsarControleAcesso;
            model.SenhaAdmin = PassworldManagerHelper.Decrypt(entity.SenhaAdmin);
            // Each confirmation field is filled from the same stored password, so a form bound to
            // the model starts with the password and its confirmation matching.
            model.ConfirmacaoSenhaAdmin = PassworldManagerHelper.Decrypt(entity.SenhaAdmin);
            model.SenhaGerente = PassworldManagerHelper.Decrypt(entity.SenhaGerente);
            model.ConfirmacaoSenhaGerente = PassworldManagerHelper.Decrypt(entity.SenhaGerente);

            return model;
        }

        public void Salvar(PermissaoAcessoEntity entity)
        {
            var existente = _appDbContext.PermissaoAcesso.FirstOrDefault();
            
            // Encrypts in place before either path runs, so both the added row and the copied
            // values hold encrypted passwords. The entity passed in must therefore carry plain
            // text.
            entity.SenhaAdmin = PassworldManagerHelper.Encrypt(entity.SenhaAdmin);
            entity.SenhaGerente = PassworldManagerHelper.Encrypt(entity.SenhaGerente);

            if (existente == null)
            {
                _appDbContext.PermissaoAcesso.Add(entity);
                return;
            }
            
            // Copies the values, encrypted passwords included, onto the tracked row instead of
            // adding a second row.
            _appDbContext.Entry(existente).CurrentValues.SetValues(entity);
        }
    }
}
