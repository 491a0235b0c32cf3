/*
 * Declares the rules a complement must pass before saving: a non-empty Id, a title of at most 200
 * characters and a non-empty template.
 */
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Comanda.Complemento.Validators
{
    public class ComplementoComandaEntityValidator : AbstractValidator<ComplementoComandaEntity>
    {
        public ComplementoComandaEntityValidator()
        {
            RuleFor(r => r.Id)
                .NotEmpty()
                .WithMessage("Informe o Id");

            // NotEmpty already rejects null and empty titles, so Length only adds the
            // 200-character cap.
            RuleFor(r => r.Titulo)
                .NotEmpty().WithMessage("Informe o Título")
                .Length(1, 200).WithMessage("O Título deve possuir no máximo 200 caracteres");

            RuleFor(r => r.Template)
                .NotEmpty().WithMessage("Informe o Template");
        }
    }
}
