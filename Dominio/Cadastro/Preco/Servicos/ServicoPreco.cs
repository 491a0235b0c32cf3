/*
 * Saves a price table by validating it with the injected IValidator<PrecoEntity> and then passing
 * it to IRepositorioPreco. ValidateAndThrow throws ValidationException listing the failed rules,
 * so nothing is persisted when any rule fails.
 */
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Preco.Servicos
{
    public class ServicoPreco : IServicoPreco
    {
        private readonly IRepositorioPreco _repositorioPreco;
        private readonly IValidator<PrecoEntity> _validator;

        public ServicoPreco(IValidator<PrecoEntity> validator, IRepositorioPreco repositorioPreco)
        {
            _validator = validator;
            _repositorioPreco = repositorioPreco;
        }

        public void Salvar(PrecoEntity entity)
        {
            _validator.ValidateAndThrow(entity);
            _repositorioPreco.Salvar(entity);
        }
    }
}
