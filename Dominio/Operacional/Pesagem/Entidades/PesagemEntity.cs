/*
 * Holds one weighing line and notifies bound views as its fields change, which keeps a WPF screen
 * in step with the record. The constructor gives each new record a fresh Id, the current local
 * time and per-kilo pricing. Each setter raises its own change notification through BaseEntity.
 * The price and quantity setters also raise one for Total, because Total is computed on each read
 * and has no setter of its own.
 */
using System;
using Dominio.Cadastro.Preco.Enum;
using Cyriren.Helpers;
using Cyriren.Wpf.Entity;

namespace Dominio.Operacional.Pesagem.Entidades
{
    public class PesagemEntity : BaseEntity
    {
        #region Constructors

        /// <summary>
        /// These defaults let a new record pass the Id and Data rules in PesagemEntityValidator.
        /// Numero and Descricao still have to be filled in.
        /// </summary>
        public PesagemEntity()
        {
            Id = Guid.NewGuid();
            Data = DateTime.Now;
            Modalidade = ModalidadePreco.PorQuilo;
        }

        #endregion

        #region Private Fields

        private int? _codigo;
        private DateTime _data;
        private string _descricao;
        private Guid _id;
        private ModalidadePreco _modalidade;
        private int _numero;
        private decimal _pesoAferido;
        private decimal _quantidade;
        private decimal _valorUnitario;

        #endregion

        public Guid Id
        {
            get => _id;
            set
            {
                _id = value;
                OnPropertyChanged();
            }
        }

        public ModalidadePreco Modalidade
        {
            get => _modalidade;
            set
            {
                _modalidade = value;
                OnPropertyChanged();
            }
        }

        public DateTime Data
        {
            get => _data;
            set
            {
                _data = value;
                OnPropertyChanged();
            }
        }

        public int Numero
        {
            get => _numero;
            set
            {
                _numero = value;
                OnPropertyChanged();
            }
        }

        public int? Codigo
        {
            get => _codigo;
            set
            {
                _codigo = value;
                OnPropertyChanged();
            }
        }

        public string Descricao
        {
            get => _descricao;
            set
            {
                _descricao = value;
                OnPropertyChanged();
            }
        }

        public decimal ValorUnitario
        {
            get => _valorUnitario;
            set
            {
                _valorUnitario = value;
                OnPropertyChanged();
                // Total depends on this value. Without this notification, a view bound to Total
                // would keep showing the old amount.
                OnPropertyChanged(nameof(Total));
            }
        }

        public decimal PesoAferido
        {
            get => _pesoAferido;
            set
            {
                _pesoAferido = value;
                // This setter does not notify Total, since Total is built from ValorUnitario and
                // Quantidade only.
                OnPropertyChanged();
            }
        }

        public decimal Quantidade
        {
            get => _quantidade;
            set
            {
                _quantidade = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Total));
            }
        }

        /// <summary>
        /// The amount is computed again on each read and cut by TruncateHelper. For example, 12.5 ×
        /// 0.333 gives 4.1625 before it is truncated.
        /// </summary>
        public decimal Total => TruncateHelper.Truncate(ValorUnitario * Quantidade);
    }
}
