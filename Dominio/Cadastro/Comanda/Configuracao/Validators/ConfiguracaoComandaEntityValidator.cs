/*
 * Declares the rules a comanda configuration must pass. It needs an Id and a chosen model, a
 * defined numbering type and a footer of at most 200 characters. Each extra product is also
 * checked with the injected product validator. The barcode settings are checked only when barcode
 * printing is enabled.
 */
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using FluentValidation;
using Cyriren.Helpers;

namespace Dominio.Cadastro.Comanda.Configuracao.Validators
{
    public class ConfiguracaoComandaEntityValidator : AbstractValidator<ConfiguracaoComandaEntity>
    {
        public ConfiguracaoComandaEntityValidator(IValidator<ProdutoAdicionalComandaEntity> produtoAdicionalValidator)
        {
            RuleFor(r => r.Id)
                .NotEmpty()
                .WithMessage("Informe o Id");

            RuleFor(r => r.ModeloComandaId)
                .NotEmpty()
                .WithMessage("Informe o Modelo da Comanda");

            RuleFor(r => r.TipoNumeracao)
                .IsInEnum()
                .WithMessage("Informe o Tipo da Numeração");

            // A minimum of 0 allows an empty or null footer, so this rule only caps the length.
            RuleFor(r => r.MensagemRodape)
                .Length(0, 200)
                .WithMessage("A Mensagem deve possuir no máximo 200 caracteres");

            // Each item in the collection is checked separately, and any failure is reported
            // against that item.
            RuleForEach(r => r.ProdutosAdicionaisComanda)
                .SetValidator(produtoAdicionalValidator);

            // When ImprimirCodigoBarras is false, ModeloCodigo and TemplateCodigo are not checked
            // at all.
            When(r => r.ImprimirCodigoBarras, () =>
            {
                RuleFor(r => r.ModeloCodigo)
                    .IsInEnum()
                    .WithMessage("Informe o modelo do código de barras");

                // The template must be non-empty, pass CodigoBarrasHelper.IsValidTemplate and be
                // exactly 12 characters. The constructor default meets the length rule.
                RuleFor(r => r.TemplateCodigo)
                    .NotEmpty()
                    .WithMessage("Informe o template do código de barras")
                    .Must(CodigoBarrasHelper.IsValidTemplate)
                    .WithMessage("Caracter inválido")
                    .Length(12)
                    .WithMessage("O template deve conter 12 caracteres");
            });
        }
    }
}
