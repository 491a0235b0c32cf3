/*
 * Exercises helper libraries directly, with no shared state: a string cipher round trip, EAN-13
 * barcode templates, two-place decimal truncation, NPOI sheet helpers and CEP validation.
 */
using Cyriren.Helpers;
using Cyriren.Legacy.CEP;
using Cyriren.Legacy.NPOI.Extensions;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Cyriren.Tests.Bibliotecas
{
    public class BibliotecasDominioTests
    {
        [Fact]
        public void StringCipher_DecifraOQueCifrou()
        {
            var cifrado = StringCipher.Encrypt(input: "senha-123", key: "chave");

            Assert.NotEqual("senha-123", cifrado);
            Assert.Equal("senha-123", StringCipher.Decrypt(input: cifrado, key: "chave"));
        }

        /// <summary>
        /// Worked check digits. For "200000100243", the odd positions sum to 2+0+0+1+0+4=7 and the
        /// even positions give 3×(0+0+0+0+2+3)=15, for a total of 22 and a check digit of 8. For
        /// "123123450000", the total is 10+33=43 and the check digit is 7; here 123.45 is written
        /// as 12345.
        /// </summary>
        [Theory]
        [InlineData("2IIIIIIQQQQQ", "2000001002438")] // código 1, 0,243 kg
        [InlineData("1NNTTTTT0000", "1231234500007")] // número 123 só cabe em 2 dígitos: fica "23"
        public void CodigoBarras_PreencheOTemplateEAcrescentaODigitoEan13(string template, string esperado)
        {
            Assert.Equal(esperado, CodigoBarrasHelper.GerarCodigoBarras(template, 123.45m, 0.243m, 123, 1));
        }

        [Theory]
        [InlineData("2IIIIIIQQQQQ", true)]
        [InlineData("2IIIIIIQQQQX", false)]
        public void CodigoBarras_TemplateAceitaSoDigitosELetrasConhecidas(string template, bool valido)
        {
            Assert.Equal(valido, CodigoBarrasHelper.IsValidTemplate(template));
        }

        [Fact]
        public void Truncate_CortaEmDuasCasasSemArredondar()
        {
            // Rounding would give 2.56; truncation keeps 2.55.
            Assert.Equal(2.55m, 2.559m.Truncate());
        }

        [Fact]
        public void Npoi_LeDeVoltaOSimNaoGravado()
        {
            var sheet = new XSSFWorkbook().CreateSheet("Frases");
            sheet.CreateRow(0).CreateCell(0).BoldText("Ativo").TextCenter();
            sheet.CreateRow(1).CreateCell(0).SetCellValue("Sim");
            sheet.CreateRow(2).CreateCell(0).SetCellValue("Não");

            // MapHeader maps header text to its column index, and BooleanValue reads "Sim" as true
            // and "Não" as false.
            var coluna = sheet.MapHeader()["Ativo"];

            Assert.True(sheet.GetRow(1).BooleanValue(coluna));
            Assert.False(sheet.GetRow(2).BooleanValue(coluna));
        }

        [Theory]
        [InlineData("01310100", true)]
        [InlineData("0131", false)]
        public void Cep_ValidaSoOCepCompleto(string cep, bool valido)
        {
            // Eight digits pass and four fail.
            Assert.Equal(valido, CepHelper.IsValid(cep));
        }
    }
}
