/*
 * Looks up addresses by CEP through a local server process. A known CEP comes back hyphenated with
 * its fields filled, and an unknown one yields an object whose fields are all empty strings rather
 * than null.
 */
using Dominio.Cadastro.Endereco.Servicos;
using Xunit;

namespace Cyriren.Tests.Servidores
{
    // ServicoBuscaEndereco against the CEP stand-in (stubs/ServidorCep); an unknown CEP answers {"erro": true}.
    public class CepTests
    {
        [Theory]
        [InlineData("01310100", "01310-100", "Avenida Paulista", "Bela Vista", "SP", "São Paulo")]
        [InlineData("99999999", "", "", "", "", "")]
        public void ConsultarEndereco(string cep, string esperado, string endereco, string bairro, string estado, string cidade)
        {
            // The server listens on the port taken from the CepServicoUrl setting.
            using (new Servidor("ServidorCep", "CepServicoUrl"))
            {
                var encontrado = ServicoBuscaEndereco.ConsultarEndereco(cep);
                Assert.Equal((esperado, endereco, bairro, estado, cidade),
                             (encontrado.Cep, encontrado.Endereco, encontrado.Bairro, encontrado.Estado, encontrado.Cidade));
            }
        }
    }
}
