/*
 * Holds the weighing terminal's settings: the initial, weighing and final phrases, the screen
 * model and window mode, the audio switch with a built-in voice, which total the customer sees,
 * and optional custom audio for weighing and for the end, each kept as a file name plus bytes.
 * Each setter stores its value and raises OnPropertyChanged with the property name.
 * ConfiguracaoTerminalEntityValidator checks the entity before ServicoConfiguracaoTerminal saves
 * it.
 */
using System;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Terminal.Configuracao.Entidades
{
    public class ConfiguracaoTerminalEntity : BaseEntity
    {
        private byte[] _audioFinalCustomizado;
        private byte[] _audioPesagemCustomizado;
        private string _fraseFinal;
        private string _fraseInicial;
        private string _frasePesagem;
        private bool _habilitarAudio;
        private InformacaoTotalPesagem _informacaoTotalPesagem;
        /// <summary>
        /// ModeloTerminal and Voz start at their first member (0), which is defined, so a new
        /// entity passes IsInEnum for both.
        /// </summary>
        private ModeloTerminal _modeloTerminal;
        private bool _modoJanela;
        private string _nomeArquivoAudioFinalCustomizado;
        private string _nomeArquivoAudioPesagemCustomizado;
        private bool _usarAudioFinalCustomizado;
        private bool _usarAudioPesagemCustomizado;
        private Voz _voz;

        /// <summary>
        /// Sets a fresh Id and starts InformacaoTotalPesagem at TotalUtilizado. That enum has no
        /// member equal to 0, so without this the field's default of 0 would fail the validator's
        /// IsInEnum rule.
        /// </summary>
        public ConfiguracaoTerminalEntity()
        {
            Id = Guid.NewGuid();
            InformacaoTotalPesagem = InformacaoTotalPesagem.TotalUtilizado;
        }

        /// <summary>
        /// Plain auto-property: changing Id raises no property-changed notification.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Each of the three phrases is required and limited to 200 characters by the validator.
        /// </summary>
        public string FraseInicial
        {
            get => _fraseInicial;
            set
            {
                _fraseInicial = value;
                OnPropertyChanged(nameof(FraseInicial));
            }
        }

        public string FrasePesagem
        {
            get => _frasePesagem;
            set
            {
                _frasePesagem = value;
                OnPropertyChanged(nameof(FrasePesagem));
            }
        }

        public string FraseFinal
        {
            get => _fraseFinal;
            set
            {
                _fraseFinal = value;
                OnPropertyChanged(nameof(FraseFinal));
            }
        }

        public ModeloTerminal ModeloTerminal
        {
            get => _modeloTerminal;
            set
            {
                _modeloTerminal = value;
                OnPropertyChanged(nameof(ModeloTerminal));
            }
        }

        public bool ModoJanela
        {
            get => _modoJanela;
            set
            {
                _modoJanela = value;
                OnPropertyChanged(nameof(ModoJanela));
            }
        }

        /// <summary>
        /// A plain flag: nothing in the entity ties Voz or the custom audio settings to it, and the
        /// validator checks none of the audio fields.
        /// </summary>
        public bool HabilitarAudio
        {
            get => _habilitarAudio;
            set
            {
                _habilitarAudio = value;
                OnPropertyChanged(nameof(HabilitarAudio));
            }
        }

        public Voz Voz
        {
            get => _voz;
            set
            {
                _voz = value;
                OnPropertyChanged(nameof(Voz));
            }
        }

        /// <summary>
        /// Which total the customer sees; it passes validation only as TotalUtilizado (1) or
        /// TotalMaximo (2).
        /// </summary>
        public InformacaoTotalPesagem InformacaoTotalPesagem
        {
            get => _informacaoTotalPesagem;
            set
            {
                _informacaoTotalPesagem = value;
                OnPropertyChanged(nameof(InformacaoTotalPesagem));
            }
        }

        /// <summary>
        /// The flag, NomeArquivoAudioPesagemCustomizado and AudioPesagemCustomizado are set
        /// independently, so keeping them consistent is up to the caller.
        /// </summary>
        public bool UsarAudioPesagemCustomizado
        {
            get => _usarAudioPesagemCustomizado;
            set
            {
                _usarAudioPesagemCustomizado = value;
                OnPropertyChanged(nameof(UsarAudioPesagemCustomizado));
            }
        }

        public string NomeArquivoAudioPesagemCustomizado
        {
            get => _nomeArquivoAudioPesagemCustomizado;
            set
            {
                _nomeArquivoAudioPesagemCustomizado = value;
                OnPropertyChanged(nameof(NomeArquivoAudioPesagemCustomizado));
            }
        }

        /// <summary>
        /// The bytes are held by reference: assigning a new array notifies, while editing the
        /// existing one does not.
        /// </summary>
        public byte[] AudioPesagemCustomizado
        {
            get => _audioPesagemCustomizado;
            set
            {
                _audioPesagemCustomizado = value;
                OnPropertyChanged(nameof(AudioPesagemCustomizado));
            }
        }

        /// <summary>
        /// Same trio for the final audio (flag, file name and bytes), each set on its own.
        /// </summary>
        public bool UsarAudioFinalCustomizado
        {
            get => _usarAudioFinalCustomizado;
            set
            {
                _usarAudioFinalCustomizado = value;
                OnPropertyChanged(nameof(UsarAudioFinalCustomizado));
            }
        }

        public string NomeArquivoAudioFinalCustomizado
        {
            get => _nomeArquivoAudioFinalCustomizado;
            set
            {
                _nomeArquivoAudioFinalCustomizado = value;
                OnPropertyChanged(nameof(NomeArquivoAudioFinalCustomizado));
            }
        }

        public byte[] AudioFinalCustomizado
        {
            get => _audioFinalCustomizado;
            set
            {
                _audioFinalCustomizado = value;
                OnPropertyChanged(nameof(AudioFinalCustomizado));
            }
        }
    }
}
