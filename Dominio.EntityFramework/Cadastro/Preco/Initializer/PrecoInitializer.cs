/*
 * Fills the price table from a UTF-8 JSON resource that is deserialized into price entities, but
 * only when the table has no rows. The entities are only added to the context and nothing here
 * saves them.
 */
using System.Linq;
using System.Text;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.EntityFramework.Resources;
using Newtonsoft.Json;

namespace Dominio.EntityFramework.Cadastro.Preco.Initializer
{
    public class PrecoInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.Precos.Any()) { return; }

            var precos = JsonConvert.DeserializeObject<PrecoEntity[]>(Encoding.UTF8.GetString(DadosIniciais.Precos));
            context.Precos.AddRange(precos);
        }
    }
}
