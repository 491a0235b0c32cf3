/*
 * Seeds the ComplementoComanda set with five sample entries, but only when the set is empty. Each
 * entry takes its template text from the ComplementosComanda resources, is numbered by Ordem and
 * starts inactive. Run only adds the entities to the context and does not save them, so the caller
 * must save the context for the rows to reach the database.
 */
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EntityFramework.Cadastro.Comanda.Complemento.Initializer
{
    public class ComplementoComandaInitializer : IInitializer
    {
        public void Run(AppDbContext context)
        {
            // A single existing row, active or not, skips the whole seed, so new samples are never
            // merged into a table that already has data.
            if (context.ComplementoComanda.Any())
                return;

            // The counter is pre-incremented for each entry, so Ordem runs from 1 to 5 in list
            // order, and the repository sorts by that value first.
            int ordem = 0;
            var complementos = new List<ComplementoComandaEntity>
            {
                new ComplementoComandaEntity
                {
                    // With Ativo false, the samples stay out of the repository's Ativos list until
                    // someone enables them.
                    Titulo = "Exemplo de parágrafos",
                    Template = ComplementosComanda.ComplementoComanda01,
                    Ordem = ++ordem,
                    Ativo = false
                },
                new ComplementoComandaEntity
                {
                    Titulo = "Exemplo de texto longo",
                    Template = ComplementosComanda.ComplementoComanda02,
                    Ordem = ++ordem,
                    Ativo = false
                },
                new ComplementoComandaEntity
                {
                    Titulo = "Exemplo de código de barras",
                    Template = ComplementosComanda.ComplementoComanda03,
                    Ordem = ++ordem,
                    Ativo = false
                },
                new ComplementoComandaEntity
                {
                    Titulo = "Exemplo de tabela",
                    Template = ComplementosComanda.ComplementoComanda04,
                    Ordem = ++ordem,
                    Ativo = false
                },
                new ComplementoComandaEntity
                {
                    Titulo = "Exemplo de propaganda",
                    Template = ComplementosComanda.ComplementoComanda05,
                    Ordem = ++ordem,
                    Ativo = false
                },
            };

            context.ComplementoComanda.AddRange(complementos);
        }
    }
}
