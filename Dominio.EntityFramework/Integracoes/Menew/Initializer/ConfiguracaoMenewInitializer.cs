/*
 * Seeds the Menew configuration table with the default entity when the table has no rows; the
 * entity is only added to the context, so saving is left to whoever runs the initializer.
 */
using System.Linq;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.Integracoes.Menew.Entidades;

namespace Dominio.EntityFramework.Integracoes.Menew.Initializer
{
    public class ConfiguracaoMenewInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            if (context.ConfiguracaoMenew.Any())
            {
                return;
            }
            
            context.ConfiguracaoMenew.Add(ConfiguracaoMenewEntity.Default);
        }
    }
}
