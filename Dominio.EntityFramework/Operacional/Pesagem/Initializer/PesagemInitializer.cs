/*
 * When the MockData app setting is on and no weighings exist, fills the context with fake per-kilo
 * weighings from January of the previous year up to the present moment. For days 1 to 27 of each
 * month and for each hour from 11 to 14, it adds a random number of weighings with random minutes
 * and seconds. It stops at the first timestamp in the future. Entities are only added to the
 * context and are not saved here.
 */
using System;
using System.Configuration;
using System.Linq;
using Dominio.Cadastro.Preco.Enum;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Infraestrutura;
using Dominio.Operacional.Pesagem.Entidades;
using Cyriren.Legacy.Random;

namespace Dominio.EntityFramework.Operacional.Pesagem.Initializer
{
    public class PesagemInitializer : IInitializer
    {
        /// <summary>
        /// This is read once per process. Any value other than "true" in any letter case turns the
        /// mock data off, and so does a missing key.
        /// </summary>
        private static readonly bool MockData = string.Equals(ConfigurationManager.AppSettings["MockData"], "true", StringComparison.InvariantCultureIgnoreCase);

        public void Run(AppDbContext context)
        {
            if (!MockData || context.Pesagens.Any())
            {
                return;
            }

            // The outer loop covers two calendar years: the previous one and the current one.
            var anoAtual = DateTime.Now.Year - 1;
            while (anoAtual <= DateTime.Now.Year)
            {
                for (var mesAtual = 1; mesAtual <= 12; mesAtual++)
                {
                    // Days stop at 27 so that every month, February included, gives a valid date
                    // to the DateTime constructor.
                    for (var diaAtual = 1; diaAtual < 28; diaAtual++)
                    {
                        for (var horario = 11; horario <= 14; horario++)
                        {
                            var randomQuantidadePesagens = RandomGenerator.NextInt32(5, 10);
                            for (var pesagemAtual = 1; pesagemAtual <= randomQuantidadePesagens; pesagemAtual++)
                            {
                                var minuto = RandomGenerator.NextInt32(1, 59);
                                var segundo = RandomGenerator.NextInt32(1, 59);
                                var data = new DateTime(anoAtual, mesAtual, diaAtual, horario, minuto, segundo);

                                // The return leaves all the loops at once, so nothing is generated
                                // after the first future timestamp, even a later weighing whose
                                // random minute would still be in the past.
                                if (data > DateTime.Now)
                                {
                                    return;
                                }

                                // Numero restarts at 1 in every hour slot, so it is unique only
                                // within that slot.
                                var entity = new PesagemEntity
                                {
                                    Modalidade = ModalidadePreco.PorQuilo,
                                    Data = data,
                                    Numero = pesagemAtual,
                                    Codigo = RandomGenerator.NextInt32(1, 5),
                                    Descricao = "Refeição",
                                    ValorUnitario = 39.9M,
                                    PesoAferido = (decimal)Math.Round(RandomGenerator.NextDouble(), 3)
                                };
                                // The quantity billed equals the measured weight, which is rounded
                                // to three decimals.
                                entity.Quantidade = entity.PesoAferido;
                                
                                context.Pesagens.Add(entity);
                            }
                        }
                    }
                }

                anoAtual++;
            }
        }
    }
}
