/*
 * Tests price lookup by weekday and by hourly range. Preco builds the base price that other test
 * classes also use: 50, 60 and 70 for the Comum, Especial and Especial2 types, à vontade values of
 * 30, 35 and 40, and every weekday set to tipoHoje.
 */
using System;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;
using Dominio.Cadastro.Preco.Extensions;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    public class PrecoTests
    {
        internal static PrecoEntity Preco(TipoPreco tipoHoje = TipoPreco.Comum)
        {
            var preco = new PrecoEntity
            {
                Titulo = "Refeição", PrecoComum = 50m, PrecoEspecial = 60m, PrecoEspecial2 = 70m,
                UtilizarPoliticaAVontade = true, ValorAVontadeDiaComum = 30m, ValorAVontadeDiaEspecial = 35m, ValorAVontadeDiaEspecial2 = 40m
            };
            // All seven days share one type, so a test that reads today's weekday gets a known
            // type.
            preco.Segunda = preco.Terca = preco.Quarta = preco.Quinta = preco.Sexta = preco.Sabado = preco.Domingo = tipoHoje;
            return preco;
        }

        [Theory]
        [InlineData(DayOfWeek.Monday, TipoPreco.Comum, 50)]
        [InlineData(DayOfWeek.Saturday, TipoPreco.Especial, 60)]
        [InlineData(DayOfWeek.Sunday, TipoPreco.Especial2, 70)]
        public void PrecoDoDiaDaSemana(DayOfWeek dia, TipoPreco tipo, double valor)
        {
            var preco = Preco();
            preco.Sabado = TipoPreco.Especial;
            preco.Domingo = TipoPreco.Especial2;

            // The DayOfWeek indexer gives the day's TipoPreco, and the TipoPreco indexer gives the
            // matching price: Saturday → Especial → 60.
            Assert.Equal(tipo, preco[dia]);
            Assert.Equal((decimal)valor, preco[preco[dia]]);
        }

        // Com preços por horário, a faixa que cobre a hora atual dá o preço, o limite à vontade e o código.
        [Theory]
        [InlineData(false, TipoPreco.Comum, 50, 30, 1)]
        [InlineData(false, TipoPreco.Especial2, 70, 40, 3)]
        [InlineData(true, TipoPreco.Comum, 20, 15, 11)]
        [InlineData(true, TipoPreco.Especial, 22, 16, 12)]
        public void PrecoLimiteECodigoDoHorario(bool porHorario, TipoPreco tipoHoje, double valor, double limite, int codigo)
        {
            // Without hourly prices the entity's own values apply (Comum: 50, 30, code 1). With
            // hourly prices the range's values apply (Comum: 20, 15, 11; Especial: 22, 16, 12).
            var preco = Preco(tipoHoje);
            preco.UtilizarCodigo = true;
            preco.CodigoDiaComum = 1;
            preco.CodigoDiaEspecial = 2;
            preco.CodigoDiaEspecial2 = 3;
            preco.UtilizarPrecosPorHorario = porHorario;
            // The range spans 0h to 24h, so the current time always falls inside it.
            preco.Horarios.Add(new PrecoHorarioEntity
            {
                Preco = preco, Inicio = 0, Fim = TimeSpan.FromHours(24).Ticks,
                PrecoComum = 20m, PrecoEspecial = 22m, PrecoEspecial2 = 24m,
                ValorAVontadeDiaComum = 15m, ValorAVontadeDiaEspecial = 16m, ValorAVontadeDiaEspecial2 = 17m,
                CodigoDiaComum = 11, CodigoDiaEspecial = 12, CodigoDiaEspecial2 = 13
            });

            Assert.Equal((decimal)valor, preco[preco[DateTime.Now.DayOfWeek]]);
            Assert.Equal((decimal)limite, preco.ValorAVontade());
            Assert.Equal(codigo, preco.Codigo(false));
        }
    }
}
