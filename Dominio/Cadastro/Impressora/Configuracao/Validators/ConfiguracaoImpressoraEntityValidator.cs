/*
 * Declares the FluentValidation rules a printer configuration must pass before it is saved,
 * including address rules that depend on the communication type.
 */
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using FluentValidation;
using Cyriren.Legacy.IP;

namespace Dominio.Cadastro.Impressora.Configuracao.Validators
{
    public class ConfiguracaoImpressoraEntityValidator : AbstractValidator<ConfiguracaoImpressoraEntity>
    {
        public ConfiguracaoImpressoraEntityValidator()
        {
            RuleFor(r => r.Id)
                .NotEmpty().WithMessage("Informe o Id");

            // IsInEnum rejects numeric values that are not defined members of the enum, such as an
            // arbitrary integer cast into it.
            RuleFor(r => r.ModeloImpressora)
                .IsInEnum().WithMessage("Informe o Modelo");

            RuleFor(r => r.TipoComunicacaoImpressora)
                .IsInEnum().WithMessage("Informe o Tipo de Comunicação");

            // The IPv4 check runs only for Ethernet, the type for which PortName returns Ip.
            RuleFor(r => r.Ip)
                .Must(IpValidator.IsIpV4).WithMessage("Informe um IP válido")
                .When(w => w.TipoComunicacaoImpressora == TipoComunicacaoImpressora.Ethernet);

            // Porta is required for exactly the types whose PortName is Porta. Usb needs neither
            // Ip nor Porta.
            RuleFor(r => r.Porta)
                .NotEmpty().WithMessage("Informe a Porta")
                .When(w => w.TipoComunicacaoImpressora == TipoComunicacaoImpressora.Serial
                           || w.TipoComunicacaoImpressora == TipoComunicacaoImpressora.Paralela
                           || w.TipoComunicacaoImpressora == TipoComunicacaoImpressora.Impressora);

            // NotEmpty on an int rejects only 0, the default, so negative counts still pass.
            RuleFor(r => r.QuantidadeCaracteresFontePequena)
                .NotEmpty().WithMessage("Informe a quantidade de caracteres de fonte pequena");

            RuleFor(r => r.QuantidadeCaracteresFonteMedia)
                .NotEmpty().WithMessage("Informe a quantidade de caracteres de fonte média");

            RuleFor(r => r.QuantidadeCaracteresFonteGrande)
                .NotEmpty().WithMessage("Informe a quantidade de caracteres de fonte grande");
        }
    }
}
