/*
 * Persisted form of the access-control settings: the switch and the admin and manager passwords.
 * The two confirmation fields are marked NotMapped, so Entity Framework does not store them. They
 * exist only so that PermissaoAcessoEntityValidator can compare them with the passwords. Each
 * setter raises a change notification through BaseEntity for bound views.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Cyriren.Wpf.Entity;

namespace Dominio.PermissaoAcesso.Entidades
{
    public class PermissaoAcessoEntity : BaseEntity, IPermissaoAcesso
    {
        private string _confirmacaoSenhaAdmin;
        private string _confirmacaoSenhaGerente;
        private string _senhaAdmin;
        private string _senhaGerente;
        private bool _usarControleAcesso;

        /// <summary>
        /// Id is an auto-property, so changing it raises no change notification.
        /// </summary>
        public Guid Id { get; set; }

        public bool UsarControleAcesso
        {
            get => _usarControleAcesso;
            set
            {
                _usarControleAcesso = value;
                OnPropertyChanged();
            }
        }

        public string SenhaAdmin
        {
            get => _senhaAdmin;
            set
            {
                _senhaAdmin = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Since this field is not stored, it is empty on an entity loaded from the database. It
        /// has to be set again before the entity is validated.
        /// </summary>
        [NotMapped] public string ConfirmacaoSenhaAdmin
        {
            get => _confirmacaoSenhaAdmin;
            set
            {
                _confirmacaoSenhaAdmin = value;
                OnPropertyChanged();
            }
        }

        public string SenhaGerente
        {
            get => _senhaGerente;
            set
            {
                _senhaGerente = value;
                OnPropertyChanged();
            }
        }

        [NotMapped]
        public string ConfirmacaoSenhaGerente
        {
            get => _confirmacaoSenhaGerente;
            set
            {
                _confirmacaoSenhaGerente = value;
                OnPropertyChanged();
            }
        }
    }
}
