/*
 * Checks access settings through IPermissaoAcesso, so both the entity and the model can be
 * validated. Every rule sits inside one When block. If UsarControleAcesso is false, nothing is
 * checked, and a record with the switch off and no passwords is valid.
 */
using Dominio.PermissaoAcesso.Entidades;
using FluentValidation;

namespace Dominio.PermissaoAcesso.Validators
{
    public class PermissaoAcessoEntityValidator : AbstractValidator<IPermissaoAcesso>
    {
        public PermissaoAcessoEntityValidator()
        {
            When(r => r.UsarControleAcesso,
                 () =>
                 {
                     // The length range is inclusive. "abc" fails and "abcd" passes.
                     RuleFor(r => r.SenhaAdmin)
                          .NotEmpty().WithMessage("Informe a senha do(a) administrador(a)")
                          .Length(4, 12).WithMessage("A senha deve possuir de 4 até 12 caracteres");
                     // Equal compares exactly, including case: "Abcd" against "abcd" fails.
                     RuleFor(r => r.ConfirmacaoSenhaAdmin)
                          .NotEmpty().WithMessage("Confirme a senha do(a) administrador(a)")
                          .Equal(r => r.SenhaAdmin).WithMessage("Inválido, as senhas não conferem");

                     RuleFor(r => r.SenhaGerente)
                          .NotEmpty().WithMessage("Informe a senha do(a) gerente")
                          .Length(4, 12).WithMessage("A senha deve possuir de 4 até 12 caracteres");
                     RuleFor(r => r.ConfirmacaoSenhaGerente)
                          .NotEmpty().WithMessage("Confirme a senha do(a) gerente")
                          .Equal(r => r.SenhaGerente).WithMessage("Inválido, as senhas não conferem");

                     // The two NotEqual rules state the same condition from each side, so equal
                     // passwords raise a message on each field. For example, admin "1234" and
                     // manager "1234" give two "não podem ser iguais" errors.
                     RuleFor(r => r.SenhaAdmin)
                         .NotEqual(r => r.SenhaGerente).WithMessage("Inválido, as senhas não podem ser iguais");

                     RuleFor(r => r.SenhaGerente)
                          .NotEqual(r => r.SenhaAdmin).WithMessage("Inválido, as senhas não podem ser iguais");
                 });
        }
    }
}
