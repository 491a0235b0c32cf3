/*
 * Stores a scale's model, serial settings and weighing parameters, with each setter calling
 * OnPropertyChanged under the property's name. ServicoAfericao and OpenPortCommandAdapter read
 * these values to open the port, choose how to parse replies and pick the character that requests
 * a reading. CaractereComunicacao is derived from the model rather than stored.
 */
using Dominio.Cadastro.Balanca.Configuracao.Enum;
using System;
using System.IO.Ports;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Balanca.Configuracao.Entidades
{
    public class ConfiguracaoBalancaEntity : BaseEntity
    {
        private DataBits _dataBits;
        private double _intervaloAfericoes;
        private ModeloBalanca _modeloBalanca;
        private Parity _paridade;
        private decimal _pesoMinimo;
        private Porta _porta;
        private int _quantidadeAfericoesNecessarias;
        private StopBits _stopBits;
        private decimal _taraPrato;
        private TaxaTransmissao _taxaTransmissao;
        private TipoComunicacaoBalanca _tipoComunicao;

        public ConfiguracaoBalancaEntity()
        {
            // Each new instance gets a fresh identifier; Id has a public setter, so a loaded
            // record can replace it.
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Drives parsing in AfericaoModel, validation in PlainTextHelper, the Urano US20 read path
        /// and CaractereComunicacao.
        /// </summary>
        public ModeloBalanca ModeloBalanca
        {
            get => _modeloBalanca;
            set
            {
                _modeloBalanca = value;
                OnPropertyChanged(nameof(ModeloBalanca));
            }
        }

        public TipoComunicacaoBalanca TipoComunicacaoBalanca
        {
            get => _tipoComunicao;
            set
            {
                _tipoComunicao = value;
                OnPropertyChanged(nameof(TipoComunicacaoBalanca));
            }
        }

        /// <summary>
        /// OpenPortCommandAdapter uses this value's name, upper-cased, as the port name.
        /// </summary>
        public Porta Porta
        {
            get => _porta;
            set
            {
                _porta = value;
                OnPropertyChanged(nameof(Porta));
            }
        }

        /// <summary>
        /// Paridade and StopBits are passed to the port unchanged as the System.IO.Ports enums.
        /// </summary>
        public Parity Paridade
        {
            get => _paridade;
            set
            {
                _paridade = value;
                OnPropertyChanged(nameof(Paridade));
            }
        }

        /// <summary>
        /// Its underlying integer is passed directly as the data-bit count.
        /// </summary>
        public DataBits DataBits
        {
            get => _dataBits;
            set
            {
                _dataBits = value;
                OnPropertyChanged(nameof(DataBits));
            }
        }

        public StopBits StopBits
        {
            get => _stopBits;
            set
            {
                _stopBits = value;
                OnPropertyChanged(nameof(StopBits));
            }
        }

        /// <summary>
        /// Its underlying integer is passed directly as the baud rate when opening the port.
        /// </summary>
        public TaxaTransmissao TaxaTransmissao
        {
            get => _taxaTransmissao;
            set
            {
                _taxaTransmissao = value;
                OnPropertyChanged(nameof(TaxaTransmissao));
            }
        }

        public int QuantidadeAfericoesNecessarias
        {
            get => _quantidadeAfericoesNecessarias;
            set
            {
                _quantidadeAfericoesNecessarias = value;
                OnPropertyChanged(nameof(QuantidadeAfericoesNecessarias));
            }
        }

        public double IntervaloAfericoes
        {
            get => _intervaloAfericoes;
            set
            {
                _intervaloAfericoes = value;
                OnPropertyChanged(nameof(IntervaloAfericoes));
            }
        }

        public decimal TaraPrato
        {
            get => _taraPrato;
            set
            {
                _taraPrato = value;
                OnPropertyChanged(nameof(TaraPrato));
            }
        }

        /// <summary>
        /// Weights below this become zero in AfericaoModel.
        /// </summary>
        public decimal PesoMinimo
        {
            get => _pesoMinimo;
            set
            {
                _pesoMinimo = value;
                OnPropertyChanged(nameof(PesoMinimo));
            }
        }

        /// <summary>
        /// Character written before each read: 'P' for MagnaLpcr20, and the character with code 5
        /// for every other model, including any not listed.
        /// </summary>
        public char CaractereComunicacao
        {
            get
            {
                switch (ModeloBalanca)
                {
                    case ModeloBalanca.ElginDp15Plus:
                    case ModeloBalanca.ElginSa110:
                    case ModeloBalanca.FilizolaPlurisTop6:
                    case ModeloBalanca.FilizolaCs15:
                    case ModeloBalanca.ToledoPrix3:
                    case ModeloBalanca.ToledoPrix3Light:
                    case ModeloBalanca.ToledoPrix3Fit:
                    case ModeloBalanca.UpxEa32:
                    case ModeloBalanca.UpxWindC3:
                    case ModeloBalanca.UranoUs20Bar2PopS:
                    case ModeloBalanca.UranoUs31Bar2PopS:
                    {
                        return Convert.ToChar(5);
                    }

                    case ModeloBalanca.MagnaLpcr20:
                    {
                        return 'P';
                    }

                    default:
                    {
                        return Convert.ToChar(5);
                    }
                }
            }
        }
    }
}
