/*
 * Checks small legacy helpers: IPv4 validation, enum descriptions, Portuguese weekday names,
 * Stubble templates, and that LogService writes to the day's file.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Cyriren.Legacy.DayOfWeekExtensions;
using Cyriren.Legacy.EnumExtensions;
using Cyriren.Legacy.IP;
using Cyriren.Legacy.Stubble.Helpers;
using Cyriren.Log;
using Xunit;

namespace Cyriren.Tests.Legacy
{
    public class BibliotecasTests
    {
        private enum Exemplo
        {
            [Description("Com descrição")] Descrito,
            SemDescricao
        }

        [Theory]
        [InlineData("192.168.0.10", true)]
        [InlineData("256.1.1.1", false)]
        [InlineData("10.0.0", false)]
        [InlineData(" ", false)]
        public void IpV4(string ip, bool valido) => Assert.Equal(valido, IpValidator.IsIpV4(ip));

        [Fact]
        public void DescricaoDoEnum()
        {
            Assert.Equal("Com descrição", Exemplo.Descrito.Description());
            // Without a Description attribute, the enum member's name is returned.
            Assert.Equal("SemDescricao", Exemplo.SemDescricao.Description());
        }

        [Fact]
        public void NomeDoDiaEmPortugues() =>
            EmPortugues(() => Assert.Equal("Segunda-feira", DayOfWeek.Monday.DayName()));

        [Fact]
        public void TemplateComFormatoSemEscaparHtml() =>
            Assert.Equal("<b>A & B</b> 1.234,50",
                StubbleHelper.Parse("<b>{{Nome}}</b> {{Valor:N2}}", new { Nome = "A & B", Valor = 1234.5M }));

        /// <summary>
        /// Restores the thread's culture in finally, so a failing assertion doesn't leave pt-BR on
        /// the thread for later tests.
        /// </summary>
        private static void EmPortugues(Action acao)
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                acao();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void LinhaDeLogNoArquivoDoDia()
        {
            // A fresh Guid makes this line findable among entries from earlier runs.
            var marca = Guid.NewGuid().ToString();
            LogService.Information("teste {Marca}", marca);

            // Single fails unless exactly one log file for today matches in the logs folder under
            // the working directory.
            var arquivo = Directory.GetFiles("logs", $"cyriren-log-{DateTime.Now:yyyyMMdd}*.txt").Single();
            // FileShare.ReadWrite lets the file open while another handle still has it open for
            // writing.
            using (var leitor = new StreamReader(new FileStream(arquivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains(marca, leitor.ReadToEnd());
            }
        }
    }
}
