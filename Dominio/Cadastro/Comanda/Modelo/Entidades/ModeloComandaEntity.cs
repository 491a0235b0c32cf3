/*
 * Describes a comanda model with a title and template text. Setting either one raises a change
 * notification through BaseEntity. Each instance gets a fresh Guid, and a model links back to the
 * configurations that use it through ConfiguracaoComandaEntity.ModeloComandaId.
 */
using System;
using System.Collections.Generic;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Comanda.Modelo.Entidades
{
    public class ModeloComandaEntity : BaseEntity
    {
        public Guid Id { get; set; }

        private string _titulo;
        private string _template;

        public ModeloComandaEntity()
        {
            Id = Guid.NewGuid();
        }

        public string Titulo
        {
            get => _titulo;
            set
            {
                _titulo = value;
                OnPropertyChanged(nameof(Titulo));
            }
        }

        public string Template
        {
            get => _template;
            set
            {
                _template = value;
                OnPropertyChanged(nameof(Template));
            }
        }

        /// <summary>
        /// Unlike the other properties, this list raises no change notification and is not created
        /// in the constructor, so it is null until assigned.
        /// </summary>
        public List<ConfiguracaoComandaEntity> ConfiguracoesComanda { get; set; }
    }
}
