/*
 * Declares the FluentValidation rules a phrase must pass before ServicoFrase saves it.
 */
using Dominio.Cadastro.Frase.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Frase.Validators
{
    public class FraseEntityValidator : AbstractValidator<FraseEntity>
    {
        public FraseEntityValidator()
        {
            RuleFor(r => r.Id)
                .NotEmpty().WithMessage("O Id deve ser informado");

            // NotEmpty also rejects null and whitespace-only text, so the effective length is 1 to
            // 200. Autor below follows the same pattern with a limit of 100.
            RuleFor(r => r.Descricao)
                .NotEmpty().WithMessage("A descrição deve ser informada")
                .Length(0, 200).WithMessage("A descrição deve possuir no máximo 200 caracteres");

            RuleFor(r => r.Autor)
                .NotEmpty().WithMessage("O autor deve ser informado")
                .Length(0, 100).WithMessage("O autor deve possuir no máximo 100 caracteres");
        }
    }
}
