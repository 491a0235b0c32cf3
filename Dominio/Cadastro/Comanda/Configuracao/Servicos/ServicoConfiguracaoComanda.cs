/*
 * Handles the comanda configuration for the domain layer. Salvar validates the whole entity,
 * throwing on any failed rule, before handing it to the repository. AtualizarNumeracaoComanda
 * writes a new next number and last-use date onto the configuration that the repository returns.
 */
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using FluentValidation;
using System;

namespace Dominio.Cadastro.Comanda.Configuracao.Servicos
{
    public class ServicoConfiguracaoComanda : IServicoConfiguracaoComanda
    {
        private readonly IRepositorioConfiguracaoComanda _repositorioConfiguracaoComanda;
        private readonly IValidator<ConfiguracaoComandaEntity> _validator;

        public ServicoConfiguracaoComanda(IValidator<ConfiguracaoComandaEntity> validator, IRepositorioConfiguracaoComanda repositorioConfiguracaoComanda)
        {
            _validator = validator;
            _repositorioConfiguracaoComanda = repositorioConfiguracaoComanda;
        }

        public void Salvar(ConfiguracaoComandaEntity entity)
        {
            _validator.ValidateAndThrow(entity);

            _repositorioConfiguracaoComanda.Salvar(entity);
        }

        /// <summary>
        /// This method assigns the values directly, without validation or a Salvar call. The
        /// NumeroProximaComanda setter still raises any value below 1 to 1.
        /// </summary>
        public void AtualizarNumeracaoComanda(int numeroProximaComanda, DateTime dataUltimaComanda)
        {
            var configComanda = _repositorioConfiguracaoComanda.ObterConfiguracaoComanda();

            configComanda.NumeroProximaComanda = numeroProximaComanda;
            configComanda.DataUltimaComanda = dataUltimaComanda;
        }
    }
}
