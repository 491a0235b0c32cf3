/*
 * Saves the terminal configuration in two ordered steps: it validates with the injected
 * IValidator<ConfiguracaoTerminalEntity>, then persists through the repository. Both dependencies
 * come through the constructor, and no other state is kept.
 */
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.Cadastro.Terminal.Configuracao.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Terminal.Configuracao.Servicos
{
    public class ServicoConfiguracaoTerminal : IServicoConfiguracaoTerminal
    {
        private readonly IRepositorioConfiguracaoTerminal _repositorioConfiguracaoTerminal;
        private readonly IValidator<ConfiguracaoTerminalEntity> _validator;

        public ServicoConfiguracaoTerminal(IValidator<ConfiguracaoTerminalEntity> validator, IRepositorioConfiguracaoTerminal repositorioConfiguracaoTerminal)
        {
            _validator = validator;
            _repositorioConfiguracaoTerminal = repositorioConfiguracaoTerminal;
        }

        public void Salvar(ConfiguracaoTerminalEntity entity)
        {
            // ValidateAndThrow throws ValidationException carrying every failed rule, so the
            // repository is reached only with an entity that passed all the rules.
            _validator.ValidateAndThrow(entity);
            _repositorioConfiguracaoTerminal.Salvar(entity);
        }
    }
}
