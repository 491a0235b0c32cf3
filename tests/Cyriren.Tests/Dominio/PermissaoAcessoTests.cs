/*
 * Validates a PermissaoAcessoModel through PermissaoAcessoEntityValidator typed as
 * IValidator<PermissaoAcessoModel>, then reads HasErrors.
 */
using Dominio.PermissaoAcesso.Models;
using Dominio.PermissaoAcesso.Validators;
using FluentValidation;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    /// <summary>
    /// With access control off and null passwords, there are no errors. A mismatched admin
    /// confirmation gives errors, and so do equal admin and manager passwords and a two-character
    /// admin password.
    /// </summary>
    public class PermissaoAcessoTests
    {
        // The screen edits a PermissaoAcessoModel with the validator resolved as IValidator<PermissaoAcessoModel>.
        [Theory]
        [InlineData(false, null, null, null, null, false)]
        [InlineData(true, "1234", "1234", "5678", "5678", false)]
        [InlineData(true, "1234", "4321", "5678", "5678", true)]
        [InlineData(true, "1234", "1234", "1234", "1234", true)]
        [InlineData(true, "12", "12", "5678", "5678", true)]
        public void ModeloValidadoPeloValidadorDaPermissao(bool usar, string admin, string confirmacaoAdmin,
                                                           string gerente, string confirmacaoGerente, bool erros)
        {
            IValidator<PermissaoAcessoModel> validador = new PermissaoAcessoEntityValidator();
            var modelo = new PermissaoAcessoModel
            {
                UsarControleAcesso = usar, SenhaAdmin = admin, ConfirmacaoSenhaAdmin = confirmacaoAdmin,
                SenhaGerente = gerente, ConfirmacaoSenhaGerente = confirmacaoGerente
            };
            // HasErrors is read right after SetValidator, with no property edited afterwards.
            modelo.SetValidator(validador);

            Assert.Equal(erros, modelo.HasErrors);
        }
    }
}
