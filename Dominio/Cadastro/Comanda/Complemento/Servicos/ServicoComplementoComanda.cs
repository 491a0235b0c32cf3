/*
 * Saves comanda complements by validating each entity and only then passing it to the injected
 * repository.
 */
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Comanda.Complemento.Servicos
{
    public class ServicoComplementoComanda : IServicoComplementoComanda
    {
        private readonly IRepositorioComplementoComanda _repositorioComplementoComanda;
        private readonly IValidator<ComplementoComandaEntity> _validator;

        public ServicoComplementoComanda(IValidator<ComplementoComandaEntity> validator, IRepositorioComplementoComanda repositorioComplementoComanda)
        {
            _validator = validator;
            _repositorioComplementoComanda = repositorioComplementoComanda;
        }

        /// <summary>
        /// ValidateAndThrow raises a ValidationException on any failed rule, so the repository call
        /// is reached only for an entity that passed all rules.
        /// </summary>
        public void Salvar(ComplementoComandaEntity entity)
        {
            _validator.ValidateAndThrow(entity);

            _repositorioComplementoComanda.Salvar(entity);
        }
    }
}
