/*
 * Saves a printer configuration only after the injected validator accepts it.
 */
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using FluentValidation;

namespace Dominio.Cadastro.Impressora.Configuracao.Servicos
{
    public class ServicoConfiguracaoImpressora : IServicoConfiguracaoImpressora
    {
        private readonly IRepositorioConfiguracaoImpressora _repositorioConfiguracaoImpressora;
        private readonly IValidator<ConfiguracaoImpressoraEntity> _validator;

        public ServicoConfiguracaoImpressora(IValidator<ConfiguracaoImpressoraEntity> validator,
            IRepositorioConfiguracaoImpressora repositorioConfiguracaoImpressora)
        {
            _validator = validator;
            _repositorioConfiguracaoImpressora = repositorioConfiguracaoImpressora;
        }

        public void Salvar(ConfiguracaoImpressoraEntity entity)
        {
            // ValidateAndThrow raises ValidationException carrying the messages of the failed
            // rules. The repository is therefore never called with an invalid configuration, such
            // as an Ethernet setup without a valid IPv4 address.
            _validator.ValidateAndThrow(entity);
            _repositorioConfiguracaoImpressora.Salvar(entity);
        }
    }
}
