/*
 * Holds an address. Estado is the only value normalized: it is upper-cased on set, and null stays
 * null.
 */
namespace Dominio.Cadastro.Endereco.Models
{
    public class EnderecoModel
    {
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }

        private string _estado;

        public string Estado
        {
            get => _estado;
            set => _estado = value?.ToUpper();
        }

        public string Cidade { get; set; }
    }
}
