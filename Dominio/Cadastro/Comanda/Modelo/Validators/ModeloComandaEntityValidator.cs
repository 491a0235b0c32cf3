/*
 * Requires a comanda model to have a non-empty Id and template, and a title of 1 to 200
 * characters.
 */
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Comanda.Modelo.Validators
{
    public class ModeloComandaEntityValidator : AbstractValidator<ModeloComandaEntity>
    {
        public ModeloComandaEntityValidator()
        {
            RuleFor(r => r.Id)
                .NotEmpty()
                .WithMessage("Informe o Id");

            RuleFor(r => r.Titulo)
                .NotEmpty().WithMessage("Informe o Título")
                .Length(1, 200).WithMessage("O Título deve possuir no máximo 200 caracteres");

            RuleFor(r => r.Template)
                .NotEmpty().WithMessage("Informe o Template");
        }
    }
}
