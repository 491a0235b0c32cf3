/*
 * Requires a setting to have a key of 1 to 50 characters and a non-empty value before it is
 * stored.
 */
using Dominio.Parametro.Entidades;
using FluentValidation;

namespace Dominio.Parametro.Validators
{
    public class ParametroEntityValidator : AbstractValidator<ParametroEntity>
    {
        public ParametroEntityValidator()
        {
            RuleFor(r => r.Chave)
                .NotEmpty().WithMessage("Informe a Chave")
                .Length(1, 50).WithMessage("A chave deve possuir no máximo 50 caracteres");

            // NotEmpty rejects null, empty and whitespace-only text. A setting can therefore never
            // be saved with a blank value.
            RuleFor(r => r.Valor)
                .NotEmpty().WithMessage("Informe o Valor");
        }
    }
}
