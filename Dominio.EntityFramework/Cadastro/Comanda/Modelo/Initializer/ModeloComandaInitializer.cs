/*
 * Seeds the ModelosComandas set with seven templates titled "Modelo 01" to "Modelo 07", each
 * taking its text from the ModelosComanda resources, but only when the set has no rows. Unlike the
 * complement seed, it sets no order or active flag. Run only stages the entities, so they are
 * stored when the caller saves the context.
 */
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EntityFramework.Cadastro.Comanda.Modelo.Initializer
{
    public class ModeloComandaInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            // Even one existing template skips the seed entirely.
            if (context.ModelosComandas.Any())
                return;

            var modelos = new List<ModeloComandaEntity>
            {
                new ModeloComandaEntity
                {
                    // Two-digit numbering keeps alphabetical order equal to numeric order for
                    // these seven titles. That matters because ObterLista sorts by title alone.
                    Titulo = "Modelo 01",
                    Template = ModelosComanda.ModeloComanda01
                },
                new ModeloComandaEntity
                {
                    Titulo = "Modelo 02",
                    Template = ModelosComanda.ModeloComanda02
                },
                new ModeloComandaEntity
                {
                    Titulo = "Modelo 03",
                    Template = ModelosComanda.ModeloComanda03
                },
                new ModeloComandaEntity
                {
                    Titulo = "Modelo 04",
                    Template = ModelosComanda.ModeloComanda04
                },
                new ModeloComandaEntity
                {
                    Titulo = "Modelo 05",
                    Template = ModelosComanda.ModeloComanda05
                },

                new ModeloComandaEntity
                {
                    Titulo = "Modelo 06",
                    Template = ModelosComanda.ModeloComanda06
                },
                new ModeloComandaEntity
                {
                    Titulo = "Modelo 07",
                    Template = ModelosComanda.ModeloComanda07
                },
            };

            context.ModelosComandas.AddRange(modelos);
        }
    }
}
