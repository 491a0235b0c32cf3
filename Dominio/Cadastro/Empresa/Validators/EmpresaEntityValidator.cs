/*
 * Declares the FluentValidation rules that ServicoEmpresa checks before saving a company. Name,
 * address, district, city and state are required; number, phones, e-mail and site are optional and
 * only capped in length.
 */
using Dominio.Cadastro.Empresa.Entidades;
using FluentValidation;

namespace Dominio.Cadastro.Empresa.Validators
{
    public class EmpresaEntityValidator : AbstractValidator<EmpresaEntity>
    {
        public EmpresaEntityValidator()
        {
            // Id is a Guid, so NotEmpty fails only on Guid.Empty; the entity constructor already
            // assigns a new one.
            RuleFor(r => r.Id)
                .NotEmpty().WithMessage("O Id deve ser informado");

            // NotEmpty rejects null, empty and whitespace-only text, so the zero lower bound of
            // Length adds nothing; only the 200-character cap matters.
            RuleFor(r => r.Nome)
                .NotEmpty().WithMessage("O nome deve ser informado")
                .Length(0, 200).WithMessage("O nome deve possuir no máximo 200 caracteres");

            RuleFor(r => r.Endereco)
                .NotEmpty().WithMessage("O endereço deve ser informado")
                .Length(0, 200).WithMessage("O endereço deve possuir no máximo 200 caracteres");

            // FluentValidation's Length rule passes null, so an absent number is accepted while a
            // 51-character one fails.
            RuleFor(r => r.EnderecoNumero)
                .Length(0, 50).WithMessage("O número deve possuir no máximo 50 caracteres");

            RuleFor(r => r.Bairro)
                .NotEmpty().WithMessage("O bairro deve ser informado")
                .Length(0, 200).WithMessage("O bairro deve possuir no máximo 200 caracteres");

            RuleFor(r => r.Cidade)
                .NotEmpty().WithMessage("A cidade deve ser informada")
                .Length(0, 100).WithMessage("A cidade deve possuir no máximo 100 caracteres");

            // Length(2) means exactly two characters: together with NotEmpty, "SP" passes while
            // "S" or "SPX" fail.
            RuleFor(r => r.Estado)
                .NotEmpty().WithMessage("O estado deve ser informado")
                .Length(2).WithMessage("O estado deve possuir 2 caracteres");

            RuleFor(r => r.Telefone)
                .Length(0, 50).WithMessage("O telefone deve possuir no máximo 50 caracteres");

            RuleFor(r => r.Celular)
                .Length(0, 50).WithMessage("O celular deve possuir no máximo 50 caracteres");

            RuleFor(r => r.Email)
                .Length(0, 150).WithMessage("O e-mail deve possuir no máximo 150 caracteres");

            RuleFor(r => r.Site)
                .Length(0, 300).WithMessage("O site deve possuir no máximo 300 caracteres");
        }
    }
}
