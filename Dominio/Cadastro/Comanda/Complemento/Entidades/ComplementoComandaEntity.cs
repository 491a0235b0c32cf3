/*
 * Holds one comanda complement with a title, an order, a template text and an active flag. Each
 * setter stores the value and then raises a change notification through BaseEntity so bound views
 * refresh. The constructor gives a new instance a fresh Guid, order 1 and the active state, and
 * ComplementoComandaEntityValidator checks it before ServicoComplementoComanda saves it.
 */
using System;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Comanda.Complemento.Entidades
{
    public class ComplementoComandaEntity : BaseEntity
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Starting Ordem at 1 and Ativo at true means a new complement is usable without further
        /// setup.
        /// </summary>
        public ComplementoComandaEntity()
        {
            Id = Guid.NewGuid();
            Ordem = 1;
            Ativo = true;
        }

        private string _titulo;

        public string Titulo
        {
            get => _titulo;
            set
            {
                _titulo = value;
                OnPropertyChanged(nameof(Titulo));
            }
        }

        private int _ordem;

        public int Ordem
        {
            get => _ordem;
            set
            {
                _ordem = value;
                OnPropertyChanged(nameof(Ordem));
            }
        }

        private string _template;

        public string Template
        {
            get => _template;
            set
            {
                _template = value;
                OnPropertyChanged(nameof(Template));
            }
        }

        private bool _ativo;

        public bool Ativo
        {
            get => _ativo;
            set
            {
                _ativo = value;
                OnPropertyChanged(nameof(Ativo));
            }
        }
    }
}
