/*
 * Validates a time-slot price entity with FluentValidation: an Id must be given, start and end are
 * tick counts within one day with end after start, three prices must be positive, and the parent
 * price is required. The parent price's flags then switch on extra checks for "à vontade" limits
 * and per-day codes.
 */
using Dominio.Cadastro.Preco.Entidades;
using FluentValidation;
using System;

namespace Dominio.Cadastro.Preco.Validators
{
	public class PrecoHorarioEntityValidator : AbstractValidator<PrecoHorarioEntity>
	{
		public PrecoHorarioEntityValidator()
		{
			this.RuleFor(r => r.Id).NotEmpty().WithMessage("O Id deve ser informado");
			// Start and end are compared with tick values, so both limits are inclusive: 0 and
			// 864,000,000,000 ticks (24 hours) both pass, which lets a slot end exactly at
			// midnight.
			this.RuleFor(r => r.Inicio).InclusiveBetween(TimeSpan.Zero.Ticks, TimeSpan.FromHours(24).Ticks)
				.WithMessage("Informe um início válido");
			// The GreaterThan on Inicio rejects an end equal to the start, so a zero-length slot
			// such as 10:00–10:00 fails.
			this.RuleFor(r => r.Fim).InclusiveBetween(TimeSpan.Zero.Ticks, TimeSpan.FromHours(24).Ticks)
				.WithMessage("Informe um fim válido")
				.GreaterThan(f => f.Inicio).WithMessage("O fim deve ser maior que o início");
			this.RuleFor(r => r.PrecoComum).GreaterThan(decimal.Zero).WithMessage("O Preço comum deve ser maior a 0");
			this.RuleFor(r => r.PrecoEspecial).GreaterThan(decimal.Zero).WithMessage("O Preço especial deve ser maior a 0");
			this.RuleFor(r => r.PrecoEspecial2).GreaterThan(decimal.Zero).WithMessage("O Preço especial 2 deve ser maior a 0");

			this.RuleFor(r => r.Preco).NotNull()
				.WithMessage("Informe o preço");

			// This guard keeps the nested conditions from reading flags on a null Preco.
			When(w => w.Preco != null, () =>
			{
				When(w => w.Preco.UtilizarPoliticaAVontade, () =>
				{
					this.RuleFor(r => r.ValorAVontadeDiaComum).GreaterThan(decimal.Zero).WithMessage("O Limite a vontade deve ser maior que zero");
					this.RuleFor(r => r.ValorAVontadeDiaEspecial).GreaterThan(decimal.Zero).WithMessage("O Limite a vontade deve ser maior que zero");
					this.RuleFor(r => r.ValorAVontadeDiaEspecial2).GreaterThan(decimal.Zero).WithMessage("O Limite a vontade deve ser maior que zero");
				});
				When(w => w.Preco.UtilizarCodigo, () =>
				{
					// For a numeric code, NotEmpty rejects the default 0, and GreaterThan(0) also
					// rejects negative values.
					this.RuleFor(r => r.CodigoDiaComum).NotEmpty()
						.WithMessage("O Código deve ser informado")
						.GreaterThan(0).WithMessage("O código deve ser maior ou igual a zero");
					this.RuleFor(r => r.CodigoDiaEspecial).NotEmpty()
						.WithMessage("O Código deve ser informado")
						.GreaterThan(0).WithMessage("O código deve ser maior ou igual a zero");
					this.RuleFor(r => r.CodigoDiaEspecial2).NotEmpty()
						.WithMessage("O Código deve ser informado")
						.GreaterThan(0).WithMessage("O código deve ser maior ou igual a zero");

					// These codes are required only when both UtilizarCodigo and
					// UtilizarPoliticaAVontade are true.
					When(w => w.Preco.UtilizarPoliticaAVontade, () =>
					{
						this.RuleFor(r => r.CodigoAVontadeDiaComum).NotEmpty()
							.WithMessage("O Código deve ser informado")
							.GreaterThan(0).WithMessage("O código deve ser maior ou igual a zero");
						this.RuleFor(r => r.CodigoAVontadeDiaEspecial).NotEmpty()
							.WithMessage("O código deve possui apenas um dígito")
							.GreaterThan(0).WithMessage("O código deve ser maior ou igual a zero");

						this.RuleFor(r => r.CodigoAVontadeDiaEspecial2).NotEmpty()
							.WithMessage("O código deve possui apenas um dígito")
							.GreaterThan(0).WithMessage("O código deve ser maior ou igual a zero");
					});
				});
			});
		}
	}
}
