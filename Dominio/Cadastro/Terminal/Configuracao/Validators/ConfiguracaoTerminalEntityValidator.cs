/*
 * Declares the rules the terminal configuration must meet before saving: a non-empty Id, three
 * required phrases of at most 200 characters each, and defined values for the terminal model, the
 * voice and the total shown. The audio flags, file names and bytes carry no rule.
 */
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Terminal.Configuracao.Validators
{
    public class ConfiguracaoTerminalEntityValidator : AbstractValidator<ConfiguracaoTerminalEntity>
    {
        public ConfiguracaoTerminalEntityValidator()
        {
            RuleFor(r => r.Id).NotEmpty().WithMessage("O Id deve ser informado");

            RuleFor(r => r.FraseInicial)
                .NotEmpty().WithMessage("A frase inicial deve ser informada")
                .Length(0, 200).WithMessage("A frase inicial deve possuir no máximo 200 caracteres");
            RuleFor(r => r.FrasePesagem)
                .NotEmpty().WithMessage("A frase de pesagem deve ser informada")
                .Length(0, 200).WithMessage("A frase de pesagem deve possuir no máximo 200 caracteres");
            RuleFor(r => r.FraseFinal)
                .NotEmpty().WithMessage("A frase final deve ser informada")
                .Length(0, 200).WithMessage("A frase final deve possuir no máximo 200 caracteres");

            // IsInEnum rejects any integer cast that is not a declared member, for example
            // (ModeloTerminal)6.
            RuleFor(r => r.ModeloTerminal).IsInEnum().WithMessage("Informe o modelo do terminal");
            RuleFor(r => r.Voz).IsInEnum().WithMessage("Informe a voz");
            // Only 1 or 2 pass here, so an entity whose InformacaoTotalPesagem was left at 0
            // fails; the entity constructor avoids that by setting TotalUtilizado.
            RuleFor(r => r.InformacaoTotalPesagem).IsInEnum().WithMessage("Informe o total apresentado ao cliente");
        }
    }
}
