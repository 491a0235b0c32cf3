/*
 * Checks that an activation stays valid through its expiry day and when it has no expiry date, and
 * is invalid once that day has passed.
 */
using System;
using Dominio.Ativacao.Entidades;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    // ServicoAtivacao with the refusing licence server: Servidores/AtivacaoTests.
    public class AtivacaoTests
    {
        [Theory]
        [InlineData(-1, false)]
        [InlineData(0, true)]
        [InlineData(null, true)]
        public void LicencaValidaAteODiaDaExpiracao(int? dias, bool valida) =>
            Assert.Equal(valida, new AtivacaoEntity { DataExpiracao = dias.HasValue ? DateTime.Today.AddDays(dias.Value) : (DateTime?)null }.Valida);
    }
}
