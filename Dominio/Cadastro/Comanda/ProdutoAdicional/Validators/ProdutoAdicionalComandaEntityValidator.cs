/*
 * Requires an extra product to have an Id, and caps its optional description at 50 characters.
 */
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Comanda.ProdutoAdicional.Validators
{
    public class ProdutoAdicionalComandaEntityValidator : AbstractValidator<ProdutoAdicionalComandaEntity>
    {
        public ProdutoAdicionalComandaEntityValidator()
        {
            RuleFor(r => r.Id)
                .NotEmpty()
                .WithMessage("Informe o Id");

            // The minimum of 0 accepts null or empty descriptions.
            RuleFor(r => r.Descricao)
                .Length(0, 50)
                .WithMessage("A Descrição deve possuir até 50 caracteres");
        }
    }
}
