/*
 * FluentValidation rules for the Menew configuration. The Id must always be set; Guid.Empty fails.
 * Login, password and store are checked only while the integration is enabled, so a disabled
 * configuration can be saved with them empty. When enabled, each of the three must be non-empty
 * and at most 200 characters.
 */
using Dominio.Integracoes.Menew.Entidades;
using FluentValidation;

namespace Dominio.Integracoes.Menew.Validators
{
    public class ConfiguracaoMenewEntityValidator : AbstractValidator<ConfiguracaoMenewEntity>
    {
        public ConfiguracaoMenewEntityValidator()
        {
            RuleFor(r => r.Id)
                .NotEmpty().WithMessage("O Id deve ser informado");

            When(r => r.Habilitado,
                 () =>
                 {
                     RuleFor(r => r.Login)
                         .NotEmpty().WithMessage("Informe o login")
                         .Length(0, 200).WithMessage("O login deve possuir no máximo 200 caracteres");
                     RuleFor(r => r.Senha)
                         .NotEmpty().WithMessage("Informe a senha")
                         .Length(0, 200).WithMessage("A senha deve possuir no máximo 200 caracteres");
                     RuleFor(r => r.Store)
                         .NotEmpty().WithMessage("Informe a loja (store)")
                         .Length(0, 200).WithMessage("A loja deve possuir no máximo 200 caracteres");
                 });
        }
    }
}
