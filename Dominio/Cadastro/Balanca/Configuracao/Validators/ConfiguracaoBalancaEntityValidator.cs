/*
 * FluentValidation rules for a scale configuration. The port, data bits and stop bits must be
 * defined members of their enums. The number of readings must be 1 to 5, the interval 100 to 1000,
 * and plate tare and minimum weight must be zero or more. Each WithMessage sets the text for the
 * check just before it.
 */
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Balanca.Configuracao.Validators
{
    public class ConfiguracaoBalancaEntityValidator : AbstractValidator<ConfiguracaoBalancaEntity>
    {
        public ConfiguracaoBalancaEntityValidator()
        {
            RuleFor(r => r.Porta).IsInEnum().WithMessage("Informe o nome da porta");
            RuleFor(r => r.DataBits).IsInEnum().WithMessage("Informe o Data Bits");
            RuleFor(r => r.StopBits).IsInEnum().WithMessage("Informe o Stop Bits");
            // For example 0 fails with the "maior ou igual a 1" message and 6 fails with the
            // "menor ou igual a 5" message.
            RuleFor(r => r.QuantidadeAfericoesNecessarias).NotNull().WithMessage("Informe a quantidade de afereções").GreaterThanOrEqualTo(1).WithMessage("O valor deve ser maior ou igual a 1").LessThanOrEqualTo(5).WithMessage("O valor deve ser menor ou igual a 5");
            RuleFor(r => r.IntervaloAfericoes).NotNull().WithMessage("Informe a quantidade de afereções").GreaterThanOrEqualTo(100).WithMessage("O valor deve ser maior ou igual a 100").LessThanOrEqualTo(1000).WithMessage("O valor deve ser menor ou igual a 1000");
            RuleFor(r => r.TaraPrato).NotNull().WithMessage("Informe a tara do prato").GreaterThanOrEqualTo(0).WithMessage("A tara do prato deve ser maior ou igual a 0");
            RuleFor(r => r.PesoMinimo).NotNull().WithMessage("Informe o peso mínimo").GreaterThanOrEqualTo(0).WithMessage("O peso mínimo deve ser maior ou igual a 0");
        }
    }
}
