/*
 * Holds one phrase with its author and an active flag, raising OnPropertyChanged from each
 * editable property setter.
 */
using System;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Frase.Entidades
{
    public class FraseEntity : BaseEntity
    {
        private bool _ativo;
        private string _autor;
        private string _descricao;

        /// <summary>
        /// A new phrase gets a fresh Guid and starts active, so the validator's non-empty Id rule
        /// passes without further setup.
        /// </summary>
        public FraseEntity()
        {
            Id = Guid.NewGuid();
            Ativo = true;
        }

        public Guid Id { get; set; }

        public bool Ativo
        {
            get => _ativo;
            set
            {
                _ativo = value;
                OnPropertyChanged(nameof(Ativo));
            }
        }

        public string Descricao
        {
            get => _descricao;
            set
            {
                _descricao = value;
                OnPropertyChanged(nameof(Descricao));
            }
        }

        public string Autor
        {
            get => _autor;
            set
            {
                _autor = value;
                OnPropertyChanged(nameof(Autor));
            }
        }
    }
}
