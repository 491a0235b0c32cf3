/*
 * Carries the data of one Menew product request: the session token from authentication, the store
 * from the configuration, and the weighing's number, code, description, quantity, unit price and
 * total. ServicoConfiguracaoMenew builds it after Autenticar, and RpcMenew serializes its
 * properties to JSON as the request body.
 */
using Dominio.Integracoes.Menew.Entidades;
using Dominio.Integracoes.Menew.RPCs;
using Dominio.Operacional.Pesagem.Entidades;

namespace Dominio.Integracoes.Menew.Commands
{
    /// <summary>
    /// Lança a pesagem como produto na comanda de mesmo número, na loja configurada.
    /// </summary>
    public class AdicionarProdutoCommand
    {
        public AdicionarProdutoCommand(AutenticacaoResponse autenticacao, ConfiguracaoMenewEntity configuracao, PesagemEntity pesagem)
        {
            // All values are read once here, so later changes to the weighing or configuration do
            // not reach the command; a null argument throws NullReferenceException.
            Token = autenticacao.Token;
            Store = configuracao.Store;
            // The weighing's Numero is used as the comanda that the product is launched into.
            Comanda = pesagem.Numero;
            Codigo = pesagem.Codigo;
            Descricao = pesagem.Descricao;
            Quantidade = pesagem.Quantidade;
            ValorUnitario = pesagem.ValorUnitario;
            Total = pesagem.Total;
        }

        public string Token { get; }
        public string Store { get; }
        public int Comanda { get; }
        public int? Codigo { get; }
        public string Descricao { get; }
        public decimal Quantidade { get; }
        public decimal ValorUnitario { get; }
        public decimal Total { get; }
    }
}
