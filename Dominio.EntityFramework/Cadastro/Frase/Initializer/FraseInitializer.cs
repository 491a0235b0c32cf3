/*
 * Seeds phrases from a UTF-8 JSON resource holding a list of FraseEntity, but only when the Frases
 * table has no rows. The rows are added to the context and are not saved here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.EntityFramework.Resources;
using Newtonsoft.Json;

namespace Dominio.EntityFramework.Cadastro.Frase.Initializer
{
    public class FraseInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.Frases.Any())
            {
                return;
            }

            var frases = JsonConvert.DeserializeObject<List<FraseEntity>>(Encoding.UTF8.GetString(DadosIniciais.Frases));
            context.Frases.AddRange(frases);
        }
    }
}
