/*
 * Screen-side form of the access-control settings. It has the same members as
 * PermissaoAcessoEntity through IPermissaoAcesso, so the same validator applies to both. Unlike
 * the entity, turning the switch off clears all four password fields, so stale values are neither
 * shown nor checked. Each setter raises a change notification through BaseEntity.
 */
using System;
using Cyriren.Wpf.Entity;

namespace Dominio.PermissaoAcesso.Models
{
    public class PermissaoAcessoModel : BaseEntity, Entidades.IPermissaoAcesso
    {
        private string _confirmacaoSenhaAdmin;
        private string _confirmacaoSenhaGerente;
        private string _senhaAdmin;
        private string _senhaGerente;
        private bool _usarControleAcesso;

        public Guid Id { get; set; }

        public bool UsarControleAcesso
        {
            get => _usarControleAcesso;
            set
            {
                _usarControleAcesso = value;
                // The clearing happens before the switch's own notification. Views therefore see
                // the empty password fields by the time they react to UsarControleAcesso.
                if (!value) LimparCampos();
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

        public string ConfirmacaoSenhaAdmin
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

        public string ConfirmacaoSenhaGerente
        {
            get => _confirmacaoSenhaGerente;
            set
            {
                _confirmacaoSenhaGerente = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The fields are cleared through their setters, not the backing fields, so that each
        /// cleared field raises a notification and bound password boxes empty as well.
        /// </summary>
        private void LimparCampos()
        {
            SenhaAdmin = null;
            SenhaGerente = null;
            ConfirmacaoSenhaAdmin = null;
            ConfirmacaoSenhaGerente = null;
        }
    }
}
