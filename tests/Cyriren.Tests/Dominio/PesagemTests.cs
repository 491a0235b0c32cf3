/*
 * Tests PesagemEntity's total and the validator. The validator rejects an empty Id, a default
 * Data, a Numero of 0, and a Descricao that is empty or 201 characters long.
 */
using System;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Validators;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    public class PesagemTests
    {
        /// <summary>
        /// 49.90 × 0.345 = 17.2155. Rounding would give 17.22; truncation gives 17.21.
        /// </summary>
        [Fact]
        public void TotalDaPesagemETruncadoNoCentavo() =>
            Assert.Equal(17.21m, new PesagemEntity { ValorUnitario = 49.90m, Quantidade = 0.345m }.Total);

        [Theory]
        [InlineData(null, true)]
        [InlineData("Id", false)]
        [InlineData("Data", false)]
        [InlineData("Numero", false)]
        [InlineData("Descricao", false)]
        [InlineData("DescricaoLonga", false)]
        public void ValidadorDaPesagem(string erro, bool valida)
        {
            // Id and Data keep the entity's initial values, and those values pass, since the
            // baseline is valid.
            var pesagem = new PesagemEntity { Numero = 12, Descricao = "Refeição", ValorUnitario = 49.90m, Quantidade = 0.5m };
            switch (erro)
            {
                case "Id": pesagem.Id = Guid.Empty; break;
                case "Data": pesagem.Data = default; break;
                case "Numero": pesagem.Numero = 0; break;
                case "Descricao": pesagem.Descricao = ""; break;
                case "DescricaoLonga": pesagem.Descricao = new string('x', 201); break;
            }

            Assert.Equal(valida, new PesagemEntityValidator().Validate(pesagem).IsValid);
        }
    }
}
