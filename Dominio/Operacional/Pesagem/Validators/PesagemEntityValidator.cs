/*
 * Gives the rules a weighing record must meet before ServicoPesagem saves it. Each failed rule
 * yields its own Portuguese message.
 */
using System;
using Dominio.Operacional.Pesagem.Entidades;
using FluentValidation;

namespace Dominio.Operacional.Pesagem.Validators
{
    public class PesagemEntityValidator : AbstractValidator<PesagemEntity>
    {
        public PesagemEntityValidator()
        {
            RuleFor(r => r.Id)
          .NotEmpty().WithMessage("O Id deve ser informado");
            // The cutoff is computed once, when the validator is built, and not on each call. A
            // default DateTime (year 1) fails this rule.
            RuleFor(r => r.Data)
                 .GreaterThan(DateTime.Now.AddYears(-100)).WithMessage("Informe a data");
            RuleFor(r => r.Numero)
                .GreaterThan(0).WithMessage("Informe o número da comanda");
            // NotEmpty also rejects text that is only whitespace. Length then limits it to at most
            // 200 characters.
            RuleFor(r => r.Descricao)
                .NotEmpty().WithMessage("A Descrição deve ser informado")
                .Length(1, 200).WithMessage("A Descrição deve possuir no máximo 200 caracteres");

        }
    }
}
