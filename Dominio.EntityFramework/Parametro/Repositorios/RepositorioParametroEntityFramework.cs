/*
 * Reads and writes key-value parameters on the shared context. A value flagged as encrypted goes
 * through StringCipher with a fixed key. Lookups use Find, which checks entities the context
 * already tracks before it queries the database, so a value from Salvar is visible to later reads
 * even before a save. Writes insert or update by key and are not saved here.
 */
using Dominio.EntityFramework.Context;
using Dominio.Parametro.Entidades;
using Dominio.Parametro.Repositorios;
using Cyriren.Helpers;

namespace Dominio.EntityFramework.Parametro.Repositorios
{
    public class RepositorioParametroEntityFramework : IRepositorioParametro
    {
        private const string DefaultKey = "<ENCRYPTION_KEY_PLACEHOLDER>";

        private readonly AppDbContext _appDbContext;

        public RepositorioParametroEntityFramework(AppDbContext appDbContext)
        {
            _appDbContext = appDbContext;
        }

        public ParametroEntity ObterPorChave(string chave, string valorPadrao = null)
        {
            var entity = _appDbContext.Parametro.Find(chave);

            if (entity == null)
            {
                // A missing key yields a detached entity carrying valorPadrao instead of null, and
                // nothing is added to the context.
                return new ParametroEntity
                {
                    Chave = chave,
                    Valor = valorPadrao
                };
            }

            return entity;
        }

        public void Salvar(string chave, string valor, bool criptografado = false)
        {
            var parametro = new ParametroEntity
            {
                Chave = chave,
                Valor = valor,
                Criptografado = criptografado
            };
            
            Salvar(parametro);
        }

        public void Salvar(ParametroEntity parametro)
        {
            var entity = _appDbContext.Parametro.Find(parametro.Chave);
            if (entity == null)
            {
                // A new row gets only its key here; the value and the flag are set below, for new
                // and existing rows alike.
                entity = new ParametroEntity {Chave = parametro.Chave};
                _appDbContext.Parametro.Add(entity);
            }

            // Encryption happens only on write. ObterPorChave returns Valor as stored, so an
            // encrypted value comes back still encrypted, together with its Criptografado flag.
            entity.Valor = parametro.Criptografado ? StringCipher.Encrypt(parametro.Valor, DefaultKey) : parametro.Valor;
            entity.Criptografado = parametro.Criptografado;
        }
    }
}
