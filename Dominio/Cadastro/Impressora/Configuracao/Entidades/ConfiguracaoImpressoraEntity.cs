/*
 * Holds a printer's settings: model, communication type, network address or port, character counts
 * for three font sizes, and whether to cut the paper at the end. Each editable setter stores the
 * value and calls OnPropertyChanged with its name. PortName is derived on each read through
 * ConfiguracaoImpressoraHelper from the communication type and the Ip or Porta value.
 */
using System;
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Dominio.Cadastro.Impressora.Configuracao.Helpers;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Impressora.Configuracao.Entidades
{
    public class ConfiguracaoImpressoraEntity : BaseEntity
    {
        private bool _cortarPapelAoFinalDaImpressao;
        private string _ip;
        private ModeloImpressora _modeloImpressora;
        private string _porta;
        private int _quantidadeCaracteresFonteGrande;
        private int _quantidadeCaracteresFonteMedia;
        private int _quantidadeCaracteresFontePequena;
        private TipoComunicacaoImpressora _tipoComunicacaoImpressora;

        /// <summary>
        /// Only the Id is set here. The enum fields start at their zero values and the character
        /// counts at 0, which the validator rejects until they are filled in.
        /// </summary>
        public ConfiguracaoImpressoraEntity()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public ModeloImpressora ModeloImpressora
        {
            get => _modeloImpressora;
            set
            {
                _modeloImpressora = value;
                OnPropertyChanged(nameof(ModeloImpressora));
            }
        }

        public TipoComunicacaoImpressora TipoComunicacaoImpressora
        {
            get => _tipoComunicacaoImpressora;
            set
            {
                _tipoComunicacaoImpressora = value;
                OnPropertyChanged(nameof(TipoComunicacaoImpressora));
            }
        }

        /// <summary>
        /// Consulted only when TipoComunicacaoImpressora is Ethernet, both by PortName and by the
        /// validator's IPv4 rule.
        /// </summary>
        public string Ip
        {
            get => _ip;
            set
            {
                _ip = value;
                OnPropertyChanged(nameof(Ip));
            }
        }

        /// <summary>
        /// Used as the port name for Serial, Paralela and Impressora communication, where the
        /// validator requires it.
        /// </summary>
        public string Porta
        {
            get => _porta;
            set
            {
                _porta = value;
                OnPropertyChanged(nameof(Porta));
            }
        }

        /// <summary>
        /// Computed on every read. None of the setters here raise OnPropertyChanged for PortName,
        /// even though it depends on Ip, Porta and the communication type.
        /// </summary>
        public string PortName => ConfiguracaoImpressoraHelper.PortName(this);

        public int QuantidadeCaracteresFontePequena
        {
            get => _quantidadeCaracteresFontePequena;
            set
            {
                _quantidadeCaracteresFontePequena = value;
                OnPropertyChanged(nameof(QuantidadeCaracteresFontePequena));
            }
        }

        public int QuantidadeCaracteresFonteMedia
        {
            get => _quantidadeCaracteresFonteMedia;
            set
            {
                _quantidadeCaracteresFonteMedia = value;
                OnPropertyChanged(nameof(QuantidadeCaracteresFonteMedia));
            }
        }

        public int QuantidadeCaracteresFonteGrande
        {
            get => _quantidadeCaracteresFonteGrande;
            set
            {
                _quantidadeCaracteresFonteGrande = value;
                OnPropertyChanged(nameof(QuantidadeCaracteresFonteGrande));
            }
        }

        public bool CortarPapelAoFinalDaImpressao
        {
            get => _cortarPapelAoFinalDaImpressao;
            set
            {
                _cortarPapelAoFinalDaImpressao = value;
                OnPropertyChanged(nameof(CortarPapelAoFinalDaImpressao));
            }
        }
    }
}
