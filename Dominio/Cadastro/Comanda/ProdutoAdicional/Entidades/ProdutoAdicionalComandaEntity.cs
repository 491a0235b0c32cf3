/*
 * Represents an extra product printed on a comanda. It has a description, an optional unit price,
 * an order and a link to its configuration by Id and by reference. Most setters raise a change
 * notification through BaseEntity. Items live in
 * ConfiguracaoComandaEntity.ProdutosAdicionaisComanda, where those without a description can be
 * removed before saving.
 */
using System;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades
{
    public class ProdutoAdicionalComandaEntity : BaseEntity
    {
        public Guid Id { get; set; }

        public ProdutoAdicionalComandaEntity()
        {
            Id = Guid.NewGuid();
        }

        private Guid _configuracaoComandaId;

        public Guid ConfiguracaoComandaId
        {
            get => _configuracaoComandaId;
            set
            {
                _configuracaoComandaId = value;
                OnPropertyChanged(nameof(ConfiguracaoComandaId));
            }
        }

        private ConfiguracaoComandaEntity _configuracaoComanda;

        public ConfiguracaoComandaEntity ConfiguracaoComanda
        {
            get => _configuracaoComanda;
            set
            {
                _configuracaoComanda = value;
                OnPropertyChanged(nameof(ConfiguracaoComanda));
            }
        }

        /// <summary>
        /// Ordem is a plain auto-property, so changing it raises no change notification and bound
        /// views are not refreshed.
        /// </summary>
        public int Ordem { get; set; }

        private string _descricao;

        public string Descricao
        {
            get => _descricao;
            set
            {
                _descricao = value;
                OnPropertyChanged(nameof(Descricao));
            }
        }

        private decimal? _valorUnitario;

        /// <summary>
        /// Null means no unit price was given, and no rule in the product validator requires one.
        /// </summary>
        public decimal? ValorUnitario
        {
            get => _valorUnitario;
            set
            {
                _valorUnitario = value;
                OnPropertyChanged(nameof(ValorUnitario));
            }
        }
    }
}
