/*
 * Keeps a single comanda configuration: the chosen model, how numbers are assigned, footer and
 * blank-line settings, extra products and barcode settings. Every setter stores its value and
 * raises a change notification through BaseEntity, and a few setters clamp their input first.
 * ProximoNumeroComanda hands out numbers from this state and changes it on each call, resetting
 * the counter daily in ZeraTodoDia mode. ConfiguracaoComandaEntityValidator checks the entity, and
 * ServicoConfiguracaoComanda saves it or updates its numbering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dominio.Cadastro.Comanda.Configuracao.Enum;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Validators;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using Cyriren.Legacy.PlainTextTable.Print.Enums;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Comanda.Configuracao.Entidades
{
    public class ConfiguracaoComandaEntity : BaseEntity
    {
        public Guid Id { get; set; }

        public ConfiguracaoComandaEntity()
        {
            Id = Guid.NewGuid();

            // Starting with an empty collection lets RemoverProdutosAdicionaisSemDescricao and the
            // per-item validator run on a new instance without a null check.
            ProdutosAdicionaisComanda = new ObservableCollection<ProdutoAdicionalComandaEntity>();

            ImprimirCodigoBarras = false;
            // This default has 12 characters, which is the exact length the validator demands when
            // barcode printing is on.
            TemplateCodigo = "2IIIIIIQQQQQ";
        }

        private Guid _modeloComandaId;

        public Guid ModeloComandaId
        {
            get => _modeloComandaId;
            set
            {
                _modeloComandaId = value;
                OnPropertyChanged(nameof(ModeloComandaId));
            }
        }

        private ModeloComandaEntity _modeloComanda;

        public ModeloComandaEntity ModeloComanda
        {
            get => _modeloComanda;
            set
            {
                _modeloComanda = value;
                OnPropertyChanged(nameof(ModeloComanda));
            }
        }

        private TipoNumeracao _tipoNumeracao;

        public TipoNumeracao TipoNumeracao
        {
            get => _tipoNumeracao;
            set
            {
                _tipoNumeracao = value;
                OnPropertyChanged(nameof(TipoNumeracao));
            }
        }

        private int _numeroProximaComanda;

        public int NumeroProximaComanda
        {
            get => _numeroProximaComanda;
            set
            {
                // Numbers below 1 are raised to 1: a value of 0 or -5 is stored as 1. The ++ in
                // ProximoNumeroComanda also goes through this setter.
                _numeroProximaComanda = Math.Max(1, value);

                OnPropertyChanged(nameof(NumeroProximaComanda));
            }
        }

        private int _iniciarZeraTodoDia;

        /// <summary>
        /// In ZeraTodoDia mode, ProximoNumeroComanda copies this value into NumeroProximaComanda on
        /// a new day, so the minimum of 1 applies there as well: a value of 0 restarts the count at
        /// 1.
        /// </summary>
        public int IniciarZeraTodoDia
        {
            get => _iniciarZeraTodoDia;
            set
            {
                _iniciarZeraTodoDia = value;

                OnPropertyChanged(nameof(IniciarZeraTodoDia));
            }
        }

        private DateTime? _dataUltimaComanda;

        public DateTime? DataUltimaComanda
        {
            get => _dataUltimaComanda;
            set
            {
                _dataUltimaComanda = value;
                OnPropertyChanged(nameof(DataUltimaComanda));
            }
        }

        private bool _exibirFrases;

        public bool ExibirFrases
        {
            get => _exibirFrases;
            set
            {
                _exibirFrases = value;
                OnPropertyChanged(nameof(ExibirFrases));
            }
        }

        private int _quantidadeLinhasEmBranco;

        public int QuantidadeLinhasEmBranco
        {
            get => _quantidadeLinhasEmBranco;
            set
            {
                // Clamped to the range 0 to 20: 25 is stored as 20, and -3 is stored as 0.
                _quantidadeLinhasEmBranco = Math.Min(20, Math.Max(0, value));
                OnPropertyChanged(nameof(QuantidadeLinhasEmBranco));
            }
        }

        private string _mensagemRodape;

        public string MensagemRodape
        {
            get => _mensagemRodape;
            set
            {
                _mensagemRodape = value;

                OnPropertyChanged(nameof(MensagemRodape));
            }
        }

        private ObservableCollection<ProdutoAdicionalComandaEntity> _produtosAdicionaisComanda;

        public ObservableCollection<ProdutoAdicionalComandaEntity> ProdutosAdicionaisComanda
        {
            get => _produtosAdicionaisComanda;
            set
            {
                _produtosAdicionaisComanda = value;

                OnPropertyChanged(nameof(ProdutosAdicionaisComanda));
            }
        }

        private bool _imprimirCodigoBarras;

        public bool ImprimirCodigoBarras
        {
            get => _imprimirCodigoBarras;
            set
            {
                _imprimirCodigoBarras = value;

                OnPropertyChanged(nameof(ImprimirCodigoBarras));
            }
        }

        private BarCodeType _modeloCodigo;

        public BarCodeType ModeloCodigo
        {
            get => _modeloCodigo;
            set
            {
                _modeloCodigo = value;

                OnPropertyChanged(nameof(ModeloCodigo));
            }
        }

        private string _templateCodigo;

        public string TemplateCodigo
        {
            get => _templateCodigo;
            set
            {
                _templateCodigo = value;

                OnPropertyChanged(nameof(TemplateCodigo));
            }
        }

        /// <summary>
        /// Returns the current number and stores the next one. The date of the last number is
        /// updated on every call, so a maintainer who changes the order of these steps also changes
        /// when the daily reset happens.
        /// </summary>
        public int ProximoNumeroComanda()
        {
            // With no earlier date, yesterday is assumed, so in ZeraTodoDia mode the first call
            // resets the counter.
            if (!DataUltimaComanda.HasValue)
                DataUltimaComanda = DateTime.Now.AddDays(-1);

            // Other numbering types skip the reset and keep counting up across days.
            if (TipoNumeracao == TipoNumeracao.ZeraTodoDia)
            {
                // For example, with IniciarZeraTodoDia 1 and a last date of yesterday, the counter
                // becomes 1. The call returns 1 and leaves 2 stored.
                if (DataUltimaComanda.Value.Date != DateTime.Now.Date)
                    NumeroProximaComanda = IniciarZeraTodoDia;
            }

            DataUltimaComanda = DateTime.Now;

            // The post-increment returns the old value: with 7 stored, the call returns 7 and
            // leaves 8.
            return NumeroProximaComanda++;
        }

        public void RemoverProdutosAdicionaisSemDescricao()
        {
            // The ToArray snapshot is needed because removing items while the Where query still
            // enumerates the collection throws. Null and empty descriptions are removed;
            // whitespace-only ones stay.
            foreach (var f in ProdutosAdicionaisComanda.Where(w => string.IsNullOrEmpty(w.Descricao)).ToArray())
                ProdutosAdicionaisComanda.Remove(f);
        }
    }
}
