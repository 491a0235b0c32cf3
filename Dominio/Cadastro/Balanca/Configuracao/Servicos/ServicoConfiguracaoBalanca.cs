/*
 * Saves a scale configuration only after it passes the injected validator: ValidateAndThrow throws
 * FluentValidation's ValidationException on the first failed check, so an invalid entity never
 * reaches the repository.
 */
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Balanca.Configuracao.Servicos
{
    public class ServicoConfiguracaoBalanca : IServicoConfiguracaoBalanca
    {
        private readonly IRepositorioConfiguracaoBalanca _repositorioConfiguracaoBalanca;
        private readonly IValidator<ConfiguracaoBalancaEntity> _validator;

        public ServicoConfiguracaoBalanca(IValidator<ConfiguracaoBalancaEntity> validator, IRepositorioConfiguracaoBalanca repositorioConfiguracaoBalanca)
        {
            _validator = validator;
            _repositorioConfiguracaoBalanca = repositorioConfiguracaoBalanca;
        }

        public void Salvar(ConfiguracaoBalancaEntity entity)
        {
            // Must stay before Salvar, because the thrown exception is the only thing that stops
            // persistence.
            _validator.ValidateAndThrow(entity);
            _repositorioConfiguracaoBalanca.Salvar(entity);
        }
    }
}
