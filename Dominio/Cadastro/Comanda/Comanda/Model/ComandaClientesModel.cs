/*
 * Creates the Pritatix and Taldalix helpers on first access, both bound to the same comanda, and
 * reuses each instance after that.
 */
using Dominio.Cadastro.Comanda.Comanda.Model.Clientes;

namespace Dominio.Cadastro.Comanda.Comanda.Model
{
    public class ComandaClientesModel
    {
        private readonly ComandaModel _comanda;
        private Taldalix _taldalix;
        private Pritatix _pritatix;

        public ComandaClientesModel(ComandaModel comanda)
        {
            _comanda = comanda;
        }

        public Pritatix Pritatix => _pritatix ?? (_pritatix = new Pritatix(_comanda));
        public Taldalix Taldalix => _taldalix ?? (_taldalix = new Taldalix(_comanda));
    }
}
