/*
 * Holds the company's registration data (name, address, contacts and the logo bytes for the
 * comanda) as a bindable entity. Each property setter stores its value and then raises
 * OnPropertyChanged from BaseEntity with that property's name, so bound views refresh.
 * ContatoEmpresa and PossuiAlgumContato are computed anew on every read from the four contact
 * fields, and they raise no change notification of their own. EmpresaEntityValidator checks the
 * entity before ServicoEmpresa hands it to the repository.
 */
using System;
using System.Linq;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Empresa.Entidades
{
    public class EmpresaEntity : BaseEntity
    {
        /// <summary>
        /// Backing fields for the notifying properties below; the shown code writes each one only
        /// inside its property setter, so every change fires a notification.
        /// </summary>
        private string _bairro;
        private string _celular;
        private string _cep;
        private string _cidade;
        private string _email;
        private string _endereco;
        private string _enderecoNumero;
        private string _estado;
        private byte[] _logoComanda;
        private string _nome;
        private string _site;
        private string _telefone;

        /// <summary>
        /// Each new instance gets a fresh Guid, so it already passes the validator's NotEmpty rule
        /// on Id; the public Id setter still lets a caller replace it.
        /// </summary>
        public EmpresaEntity()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Plain auto-property: changing Id raises no property-changed notification, unlike the
        /// other fields.
        /// </summary>
        public Guid Id { get; set; }

        public string Nome
        {
            get => _nome;
            set
            {
                _nome = value;
                OnPropertyChanged(nameof(Nome));
            }
        }

        public string Cep
        {
            get => _cep;
            set
            {
                _cep = value;
                OnPropertyChanged(nameof(Cep));
            }
        }

        public string Endereco
        {
            get => _endereco;
            set
            {
                _endereco = value;
                OnPropertyChanged(nameof(Endereco));
            }
        }

        public string EnderecoNumero
        {
            get => _enderecoNumero;
            set
            {
                _enderecoNumero = value;
                OnPropertyChanged(nameof(EnderecoNumero));
            }
        }

        public string Bairro
        {
            get => _bairro;
            set
            {
                _bairro = value;
                OnPropertyChanged(nameof(Bairro));
            }
        }

        public string Cidade
        {
            get => _cidade;
            set
            {
                _cidade = value;
                OnPropertyChanged(nameof(Cidade));
            }
        }

        public string Estado
        {
            get => _estado;
            set
            {
                _estado = value;
                OnPropertyChanged(nameof(Estado));
            }
        }

        public string Telefone
        {
            get => _telefone;
            set
            {
                _telefone = value;
                OnPropertyChanged(nameof(Telefone));
            }
        }

        public string Celular
        {
            get => _celular;
            set
            {
                _celular = value;
                OnPropertyChanged(nameof(Celular));
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public string Site
        {
            get => _site;
            set
            {
                _site = value;
                OnPropertyChanged(nameof(Site));
            }
        }

        /// <summary>
        /// The array is stored by reference: assigning a new array notifies, but changing bytes
        /// inside the current array does not.
        /// </summary>
        public byte[] LogoComanda
        {
            get => _logoComanda;
            set
            {
                _logoComanda = value;
                OnPropertyChanged(nameof(LogoComanda));
            }
        }

        // Telefone, celular, e-mail e site informados, separados por " | ".
        public string ContatoEmpresa => string.Join(" | ", new[] { Telefone, Celular, Email, Site }.Where(w => !string.IsNullOrWhiteSpace(w)));

        /// <summary>
        /// True when at least one of Telefone, Celular, Email or Site has non-whitespace text; with
        /// all four null or blank, the join yields an empty string and this is false.
        /// </summary>
        public bool PossuiAlgumContato => !string.IsNullOrEmpty(ContatoEmpresa);
    }
}
