/*
 * Exposes one flag, read live from the shared comanda on each access.
 */
using Dominio.Cadastro.Preco.Extensions;

namespace Dominio.Cadastro.Comanda.Comanda.Model.Clientes
{
    public class Taldalix
    {
        private readonly ComandaModel _comanda;

        public Taldalix(ComandaModel comanda)
        {
            _comanda = comanda;
        }

        /// <summary>
        /// True only for the Kg100G100 price modality when the comanda total exceeds the price's
        /// ValorAVontade().
        /// </summary>
        public bool ExibirMensagemParaViagem => _comanda.Preco.Modalidade == Cadastro.Preco.Enum.ModalidadePreco.Kg100G100 && _comanda.Total > _comanda.Preco.ValorAVontade();
    }
}
