/*
 * Validates and stores the Menew configuration, and launches a weighing into Menew when the
 * integration applies. RealizarIntegracao reads the stored configuration on every call. It then
 * authenticates and adds the product in that order, because the product request needs the token
 * that the login returns. A refused request throws HttpRequestException from RpcMenew, and no
 * later step runs.
 */
using Dominio.Integracoes.Menew.Commands;
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Integracoes.Menew.Repositorios;
using Dominio.Integracoes.Menew.RPCs;
using Dominio.Operacional.Pesagem.Entidades;
using FluentValidation;

namespace Dominio.Integracoes.Menew.Servicos
{
    public class ServicoConfiguracaoMenew : IServicoConfiguracaoMenew
    {
        private readonly IRepositorioConfiguracaoMenew _repositorioConfiguracaoMenew;
        private readonly IRpcMenew _rpcMenew;
        private readonly IValidator<ConfiguracaoMenewEntity> _validator;

        public ServicoConfiguracaoMenew(IValidator<ConfiguracaoMenewEntity> validator,
                                        IRepositorioConfiguracaoMenew repositorioConfiguracaoMenew,
                                        IRpcMenew rpcMenew)
        {
            _validator = validator;
            _repositorioConfiguracaoMenew = repositorioConfiguracaoMenew;
            _rpcMenew = rpcMenew;
        }

        public void Salvar(ConfiguracaoMenewEntity entity)
        {
            // ValidateAndThrow throws ValidationException on any broken rule, so an invalid
            // configuration never reaches the repository.
            _validator.ValidateAndThrow(entity);
            _repositorioConfiguracaoMenew.Salvar(entity);
        }

        public void RealizarIntegracao(PesagemEntity pesagem)
        {
            var configuracao = _repositorioConfiguracaoMenew.ObterConfiguracaoMenew();
            // Sem código o produto não tem como ser lançado (o teste da tela também para aí).
            if (configuracao == null || !configuracao.Habilitado || pesagem.Codigo == null) return;

            // A new login is made for every weighing; no token is kept between calls.
            var autenticacao = _rpcMenew.Autenticar(new LoginCommand(configuracao));
            _rpcMenew.AdicionarProduto(new AdicionarProdutoCommand(autenticacao, configuracao, pesagem));
        }
    }
}
