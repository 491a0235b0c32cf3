/*
 * Saves comanda models, validating each entity first and passing it to the repository only when
 * every rule holds.
 */
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Comanda.Modelo.Servicos
{
    public class ServicoModeloComanda : IServicoModeloComanda
    {
        private readonly IRepositorioModeloComanda _repositorioModeloComanda;
        private readonly IValidator<ModeloComandaEntity> _validator;

        public ServicoModeloComanda(IValidator<ModeloComandaEntity> validator, IRepositorioModeloComanda repositorioModeloComanda)
        {
            _validator = validator;
            _repositorioModeloComanda = repositorioModeloComanda;
        }

        /// <summary>
        /// ValidateAndThrow throws on the first failing validation, so an invalid model never
        /// reaches the repository.
        /// </summary>
        public void Salvar(ModeloComandaEntity entity)
        {
            _validator.ValidateAndThrow(entity);

            _repositorioModeloComanda.Salvar(entity);
        }
    }
}
