/*
 * Declares the rules a price table must meet before ServicoPreco saves it. The base rules always
 * apply. The à-vontade title and limits, the codes and the time bands are checked only when their
 * flag is on, and each band goes through the injected PrecoHorarioEntity validator. The shortcut
 * key's uniqueness is checked against the tables read from the repository in the constructor, so
 * it reflects the stored data as of the validator's construction.
 */
using System.Linq;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Preco.Validators
{
    public class PrecoEntityValidator : AbstractValidator<PrecoEntity>
    {
        public PrecoEntityValidator(IValidator<PrecoHorarioEntity> precoHorarioValidator, IRepositorioPreco repositorioPreco)
        {
            // Read once, when the validator is built: the form's validator outlives the scope it was resolved in.
            var precos = repositorioPreco.ObterLista();

            RuleFor(r => r.Id).NotEmpty().WithMessage("O Id deve ser informado");
            // IsInEnum fails for any integer cast to ModalidadePreco that is not a declared
            // member.
            RuleFor(r => r.Modalidade).IsInEnum().WithMessage("Informe a modalidade");
            RuleFor(r => r.Titulo)
                .NotEmpty().WithMessage("O título deve ser informado")
                .Length(0, 200).WithMessage("O título deve possuir no máximo 200 caracteres");
            // Must passes when no other table, matched by a different Id, already uses the same
            // key; the table itself is excluded so that re-saving it keeps its key. For example,
            // editing the table that owns F5 passes, while a new table choosing F5 fails.
            RuleFor(r => r.TeclaAtalho).IsInEnum().WithMessage("Informe a tecla de atalho")
                .Must((preco, tecla) => !precos.Any(a => a.Id != preco.Id && a.TeclaAtalho == tecla))
                .WithMessage("A tecla de atalho já é usada por outro preço");
            // All three prices must be strictly positive whatever the Modalidade; a price of zero
            // fails.
            RuleFor(r => r.PrecoComum).GreaterThan(decimal.Zero).WithMessage("O Preço comum deve ser maior a 0");
            RuleFor(r => r.PrecoEspecial).GreaterThan(decimal.Zero).WithMessage("O Preço especial deve ser maior a 0");
            RuleFor(r => r.PrecoEspecial2).GreaterThan(decimal.Zero).WithMessage("O Preço especial 2 deve ser maior a 0");
            // Tara may be zero, unlike the prices.
            RuleFor(r => r.Tara).GreaterThanOrEqualTo(decimal.Zero).WithMessage("A tara deve ser maior ou igual a 0");

            // With UtilizarPoliticaAVontade off, the à-vontade title and limits may be empty or
            // zero.
            When(w => w.UtilizarPoliticaAVontade, () =>
            {
                RuleFor(r => r.TituloAVontade)
                    .NotEmpty().WithMessage("O título à vontade deve ser informado")
                    .Length(0, 200).WithMessage("O título à vontade deve possuir no máximo 200 caracteres");
                RuleFor(r => r.ValorAVontadeDiaComum).GreaterThan(decimal.Zero).WithMessage("O Limite a vontade deve ser maior que zero");
                RuleFor(r => r.ValorAVontadeDiaEspecial).GreaterThan(decimal.Zero).WithMessage("O Limite a vontade deve ser maior que zero");
                RuleFor(r => r.ValorAVontadeDiaEspecial2).GreaterThan(decimal.Zero).WithMessage("O Limite a vontade deve ser maior que zero");
            });

            // NotEmpty fails when the nullable code is null; the codes are required only while
            // UtilizarCodigo is on.
            When(w => w.UtilizarCodigo, () =>
            {
                RuleFor(r => r.CodigoDiaComum).NotEmpty().WithMessage("O Código deve ser informado");
                RuleFor(r => r.CodigoDiaEspecial).NotEmpty().WithMessage("O Código deve ser informado");
                RuleFor(r => r.CodigoDiaEspecial2).NotEmpty().WithMessage("O Código deve ser informado");

                // Nested When: the à-vontade codes are required only when UtilizarCodigo and
                // UtilizarPoliticaAVontade are both true.
                When(w => w.UtilizarPoliticaAVontade, () =>
                {
                    RuleFor(r => r.CodigoAVontadeDiaComum).NotEmpty().WithMessage("O Código deve ser informado");
                    RuleFor(r => r.CodigoAVontadeDiaEspecial).NotEmpty().WithMessage("O Código deve ser informado");
                    RuleFor(r => r.CodigoAVontadeDiaEspecial2).NotEmpty().WithMessage("O Código deve ser informado");
                });
            });

            // With the flag on, an empty or null Horarios fails; with it off, the bands are
            // neither required nor validated.
            When(w => w.UtilizarPrecosPorHorario, () =>
            {
                RuleFor(r => r.Horarios).NotEmpty().WithMessage("Informe ao menos um horário");
                // Each band is checked by the injected validator, and its errors are reported
                // under the Horarios[index] property path.
                RuleForEach(r => r.Horarios).SetValidator(precoHorarioValidator);
            });
        }
    }
}
