/*
 * Holds the Menew integration settings (enabled flag, login, password and store) as a bindable
 * entity. Each setter raises a change notification through BaseEntity's OnPropertyChanged. Each
 * new instance gets a fresh Guid, and Default returns such an instance.
 */
using System;
using Cyriren.Wpf.Entity;

namespace Dominio.Integracoes.Menew.Entidades
{
    public class ConfiguracaoMenewEntity : BaseEntity
    {
        private bool _habilitado;
        private string _login;
        private string _senha;
        private string _store;

        public ConfiguracaoMenewEntity()
        {
            // Setting Id here lets a new configuration pass the validator's NotEmpty rule on Id
            // without the caller assigning one.
            Id = Guid.NewGuid();
        }

        /// <summary>Uma configuração nova, desabilitada e sem credenciais.</summary>
        public static ConfiguracaoMenewEntity Default => new ConfiguracaoMenewEntity();

        public Guid Id { get; set; }

        public bool Habilitado
        {
            get => _habilitado;
            // The notification is raised even when the new value equals the old one.
            set
            {
                _habilitado = value;
                OnPropertyChanged(nameof(Habilitado));
            }
        }

        public string Login
        {
            get => _login;
            set
            {
                _login = value;
                OnPropertyChanged(nameof(Login));
            }
        }

        public string Senha
        {
            get => _senha;
            set
            {
                _senha = value;
                OnPropertyChanged(nameof(Senha));
            }
        }

        public string Store
        {
            get => _store;
            set
            {
                _store = value;
                OnPropertyChanged(nameof(Store));
            }
        }
    }
}
