/*
 * Derives, from the shared comanda, whether a fixed 5% discount applies and what the discounted
 * total is.
 */
using Dominio.Cadastro.Preco.Extensions;

namespace Dominio.Cadastro.Comanda.Comanda.Model.Clientes
{
    public class Pritatix
    {
        private const decimal Desconto = 0.05m;
        private readonly ComandaModel _comanda;

        public Pritatix(ComandaModel comanda)
        {
            _comanda = comanda;
        }

        /// <summary>
        /// True only when the price is the default one, the all-you-can-eat policy is on and the
        /// comanda total is below that price's ValorAVontade().
        /// </summary>
        public bool AplicarDescontoEmpresaConveniada => _comanda.Preco.Padrao && _comanda.Preco.UtilizarPoliticaAVontade && _comanda.Total < _comanda.Preco.ValorAVontade();
        /// <summary>
        /// Recomputed on every read; a total of 40.00 gives 40.00 × 0.95 = 38.00.
        /// </summary>
        public decimal TotalEmpresaConveniada => _comanda.Total * (1 - Desconto);
    }
}
