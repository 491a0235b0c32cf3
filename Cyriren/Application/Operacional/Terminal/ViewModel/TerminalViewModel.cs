/*
 * Runs the self-service scale terminal. It loads prices, slip settings and terminal settings once,
 * then reacts to events from a scale-polling timer that shares one PesagemModel with it. A
 * stabilized weight produces exactly one weighing record and printed slip. The _finalizado flag
 * then freezes the reading until the scale returns to zero or starts stabilizing again, which
 * resets the model for the next plate. Manual free and fixed-price slips arrive as events from the
 * same model and are throttled by a shared 1.5 s interval. Saving, integrations and printing each
 * catch and log their own failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Afericao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Repositorios;
using Dominio.Cadastro.Comanda.Comanda.Model;
using Dominio.Cadastro.Comanda.Comanda.Servico;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Comanda.Configuracao.Servicos;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Complemento.Repositorios;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Frase.Repositorios;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;
using Dominio.Cadastro.Preco.Extensions;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.Cadastro.Terminal.Configuracao.Repositorios;
using Dominio.Cadastro.Terminal.Terminal.Helpers;
using Dominio.Integracoes;
using Dominio.Operacional.Pesagem.Entidades;
using Dominio.Operacional.Pesagem.Servicos;
using Dominio.Parametro.Servicos;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.Application.Operacional.Terminal.Enums;
using Cyriren.Application.Operacional.Terminal.Model;
using Cyriren.Application.Operacional.Terminal.Timers;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Log;
using Cyriren.Wpf.ViewModel;
using Cyriren.Legacy.UnitOfWork;

namespace Cyriren.Application.Operacional.Terminal.ViewModel {
    public class TerminalViewModel : BaseViewModel, IDisposable {
        /// <summary>
        /// Static, so the manual-slip throttle is shared by every instance and survives the view
        /// model being recreated.
        /// </summary>
        private static DateTime _ultimaComandaEmitida = DateTime.MinValue;
        private static readonly TimeSpan IntervaloEmissaoComandas = TimeSpan.FromSeconds(1.5);
        private List<ComplementoComandaEntity> _complementos;
        private ConfiguracaoBalancaEntity _configuracaoBalanca;
        private ConfiguracaoComandaEntity _configuracaoComanda;
        private ConfiguracaoTerminalEntity _configuracaoTerminal;
        private EmpresaEntity _empresa;
        /// <summary>
        /// True from the moment a slip is emitted until the next zero or stabilizing event. While
        /// set, readings and further stable events are ignored.
        /// </summary>
        private bool _finalizado;
        private List<FraseEntity> _frases;
        private int _numeroUltimaComandaEmitida;
        private PesagemModel _pesagemAtual;
        private PesagemTimer _pesagemTimer;
        private List<PrecoEntity> _precos;
        private IServicoAfericao _servicoAfericao;
        private StatusPesagem _statusPesagem;
        private DispatcherTimer _timerData;

        /// <summary>
        /// Order matters: IniciarRotinaPesagem reads ConfiguracaoTerminal and _precos, and the
        /// number refresh reads _configuracaoComanda, all loaded by CarregarDependencias.
        /// </summary>
        public TerminalViewModel() {
            CarregarDependencias();
            IniciarRotinaPesagem();
            AtualizarNumeroUltimaComandaEmitida();
            IniciarTimerData();
        }

        /// <summary>
        /// Ordering by fresh Guids shuffles the list; an empty list yields null.
        /// </summary>
        private FraseEntity FraseAleatoria => _frases.OrderBy(o => Guid.NewGuid()).FirstOrDefault();
        public StatusPesagem StatusPesagem {
            get => _statusPesagem;
            set {
                _statusPesagem = value;
                // Each entry into Aguardando, repeated zero readings included, reruns
                // SelecionarPrecoPorHorario, so PesagemAtual must already exist.
                if (value == StatusPesagem.Aguardando)
                    PesagemAtual.SelecionarPrecoPorHorario();
                OnPropertyChanged(nameof(StatusPesagem));
            }
        }
        public DateTime Agora => DateTime.Now;
        public PesagemModel PesagemAtual {
            get => _pesagemAtual;
            set {
                _pesagemAtual = value;
                OnPropertyChanged(nameof(PesagemAtual));
                if (value == null)
                    return;
                // Detaching before attaching keeps one subscription per event even when the same
                // model is assigned again.
                value.QuandoSolicitadoComandaLivre -= ImprimirComandaLivre;
                value.QuandoSolicitadoComandaLivre += ImprimirComandaLivre;
                value.QuandoSolicitadoPrecoFixo -= ImprimirComandaPrecoFixo;
                value.QuandoSolicitadoPrecoFixo += ImprimirComandaPrecoFixo;
            }
        }
        public ConfiguracaoTerminalEntity ConfiguracaoTerminal {
            get => _configuracaoTerminal;
            set {
                _configuracaoTerminal = value;
                OnPropertyChanged(nameof(ConfiguracaoTerminal));
            }
        }
        public int NumeroUltimaComandaEmitida {
            get => _numeroUltimaComandaEmitida;
            set {
                _numeroUltimaComandaEmitida = value;
                OnPropertyChanged(nameof(NumeroUltimaComandaEmitida));
            }
        }
        private ModeloComandaEntity ModeloComanda => _configuracaoComanda.ModeloComanda;

        public void Dispose() {
            // Stopping the timer first keeps new scale events away from a model that is being
            // released.
            if (_pesagemTimer != null && _pesagemTimer.Enabled)
                _pesagemTimer.Desabilitar();
            _timerData?.Stop();

            if (PesagemAtual != null) {
                PesagemAtual.QuandoSolicitadoComandaLivre -= ImprimirComandaLivre;
                PesagemAtual.QuandoSolicitadoPrecoFixo -= ImprimirComandaPrecoFixo;
            }

            // The setter returns early on null, so nothing is subscribed again.
            PesagemAtual = null;
        }

        private void IniciarRotinaPesagem() {
            PesagemAtual = new PesagemModel(ConfiguracaoTerminal.InformacaoTotalPesagem, _precos);

            // The timer gets the same instance the handlers below update.
            _pesagemTimer = new PesagemTimer(_servicoAfericao, _configuracaoBalanca, PesagemAtual);
            _pesagemTimer.QuandoAferidoComSucesso += QuandoAferidoComSucesso;
            _pesagemTimer.QuandoPesagemForZero += QuandoPesagemForZero;
            _pesagemTimer.QuandoEstiverEstabilizando += QuandoEstiverEstabilizando;
            _pesagemTimer.QuandoPesoEstiverEstabilizado += QuandoPesoEstiverEstabilizado;
            // Enabled is set only after every handler is attached, so no early event goes
            // unhandled.
            _pesagemTimer.Enabled = true;
        }

        private void QuandoAferidoComSucesso(object sender, AfericaoModel afericao) {
            if (_finalizado)
                return;

            // A successful reading of exactly zero also puts the terminal back into Aguardando.
            if (afericao.PesoAtual == decimal.Zero)
                StatusPesagem = StatusPesagem.Aguardando;

            PesagemAtual.Peso = afericao.PesoAtual;
        }

        private void QuandoPesagemForZero(object sender, AfericaoModel afericao) {
            // First zero after a finished weighing: clear the frozen weight, restore the default
            // price and allow the next slip.
            if (_finalizado) {
                _finalizado = false;
                PesagemAtual.Peso = decimal.Zero;
                PesagemAtual.SelecionarPrecoPadrao();
            }

            StatusPesagem = StatusPesagem.Aguardando;
        }

        private void QuandoEstiverEstabilizando(object sender, AfericaoModel afericao) {
            // Same reset as on zero, so a new plate placed without first emptying the scale starts
            // a fresh weighing.
            if (_finalizado) {
                _finalizado = false;
                PesagemAtual.Peso = decimal.Zero;
                PesagemAtual.SelecionarPrecoPadrao();
            }

            PesagemAtual.Peso = afericao.PesoAtual;
            StatusPesagem = StatusPesagem.Estabilizando;

            // Audio plays on every stabilizing event while it is enabled.
            if (_configuracaoTerminal.HabilitarAudio)
                ReproduzirAudioPesagem();
        }

        private void QuandoPesoEstiverEstabilizado(object sender, AfericaoModel afericao) {
            if (_finalizado)
                return;

            // The flag is set before emitting so later stable events are ignored until a reset.
            // Saving and printing finish before the status becomes Finalizado.
            _finalizado = true;
            EmitirComanda();
            StatusPesagem = StatusPesagem.Finalizado;
            if (_configuracaoTerminal.HabilitarAudio)
                ReproduzirAudioFinal();
        }

        private void ReproduzirAudioPesagem() {
            if (_configuracaoTerminal.UsarAudioPesagemCustomizado) {
                var audio = _configuracaoTerminal.AudioPesagemCustomizado;
                // Custom audio is tried only when enabled and non-empty; a missing clip or a
                // failed playback falls back to the default voice audio.
                if (audio != null && audio.Length > 0 && TentarReproduzirAudioCustomizado(audio))
                    return;
            }

            AudioHelper.ReproduzirAudioPesagem(_configuracaoTerminal.Voz);
        }

        private void ReproduzirAudioFinal() {
            if (_configuracaoTerminal.UsarAudioFinalCustomizado) {
                var audio = _configuracaoTerminal.AudioFinalCustomizado;
                if (audio != null && audio.Length > 0 && TentarReproduzirAudioCustomizado(audio))
                    return;
            }

            AudioHelper.ReproduzirAudioFinal(_configuracaoTerminal.Voz);
        }

        /// <summary>
        /// Playback exceptions are logged and reported as false so the caller can fall back.
        /// </summary>
        private static bool TentarReproduzirAudioCustomizado(byte[] audio) {
            try {
                AudioHelper.ReproduzirAudioCustomizado(audio);
                return true;
            }
            catch (Exception ex) {
                LogService.Error(ex);
                return false;
            }
        }

        private void EmitirComanda() {
            var pesagemModel = PesagemAtual;
            if (pesagemModel == null)
                return;
            var precoAtual = pesagemModel.PrecoAtual;
            // Without a current price no record is saved and nothing is printed.
            if (precoAtual == null)
                return;

            var utilizarPoliticaAVontade = pesagemModel.UtilizarPoliticaAVontade;
            // With UtilizarPoliticaAVontade the record is a flat item: PrecoFixo, TituloAVontade
            // with %T replaced by Titulo, ValorAVontade() and quantity 1. Otherwise it is PorQuilo,
            // priced per kilo with the weight as quantity; a 0.452 kg reading stores Quantidade
            // 0.452 and ValorUnitario equal to ValorQuilo.
            var modalidade = utilizarPoliticaAVontade ? ModalidadePreco.PrecoFixo : ModalidadePreco.PorQuilo;
            var descricao = utilizarPoliticaAVontade ? precoAtual.TituloAVontade.Replace("%T", precoAtual.Titulo) : precoAtual.Titulo;
            var valorUnitario = utilizarPoliticaAVontade ? precoAtual.ValorAVontade() : pesagemModel.ValorQuilo;
            var quantidade = modalidade == ModalidadePreco.PrecoFixo ? 1 : pesagemModel.Peso;

            // PesoAferido keeps the measured weight even when the quantity is 1.
            var pesagem = new PesagemEntity {
                Numero = _configuracaoComanda.ProximoNumeroComanda(),
                Modalidade = modalidade,
                Codigo = pesagemModel.Codigo,
                Descricao = descricao,
                ValorUnitario = valorUnitario,
                Quantidade = quantidade,
                PesoAferido = pesagemModel.Peso
            };

            // Saving runs before printing, and a failed save is only logged, so the slip is
            // printed either way.
            SalvarPesagem(pesagem);
            ImprimirComanda(pesagem, precoAtual);
        }

        private void SalvarPesagem(PesagemEntity pesagem) {
            // The record, the next slip number (Numero + 1) and the last-weighing date are
            // committed together in one unit of work.
            try {
                using var container = AppContainerFactory.New();
                container.Resolve<IServicoPesagem>().Salvar(pesagem);
                container.Resolve<IServicoConfiguracaoComanda>().AtualizarNumeracaoComanda(pesagem.Numero + 1, pesagem.Data);
                container.Resolve<IServicoParametro>().Salvar("data-ultima-pesagem", DateTime.Now);
                container.Resolve<IUnitOfWork>().Commit();
            }
            catch (Exception ex) {
                LogService.Error(ex);
            }

            // Integrations and the displayed number refresh run whether or not the save succeeded.
            RealizarIntegracoes(pesagem);
            AtualizarNumeroUltimaComandaEmitida();
        }

        /// <summary>
        /// Runs in its own container, outside the save's unit of work; its errors are logged and
        /// swallowed.
        /// </summary>
        private static void RealizarIntegracoes(PesagemEntity pesagem) {
            try {
                using var container = AppContainerFactory.New();
                container.Resolve<IServicoIntegracao>().RealizarIntegracoes(pesagem);
            }
            catch (Exception ex) {
                LogService.Error(ex);
            }
        }

        private void ImprimirComandaLivre(object sender, EventArgs e) {
            // Requests inside the throttle interval are dropped without feedback.
            if (!PodeEmitirComanda())
                return;

            // A free slip has no code, value or quantity and is printed with no price.
            var pesagem = new PesagemEntity {
                Numero = _configuracaoComanda.ProximoNumeroComanda(),
                Modalidade = ModalidadePreco.PrecoFixo,
                Descricao = "Comanda Livre"
            };
            SalvarPesagem(pesagem);
            ImprimirComanda(pesagem, null);
        }

        private void ImprimirComandaPrecoFixo(object sender, PrecoEntity preco) {
            if (!PodeEmitirComanda())
                return;

            var pesagem = new PesagemEntity {
                Numero = _configuracaoComanda.ProximoNumeroComanda(),
                Modalidade = ModalidadePreco.PrecoFixo,
                Codigo = preco.Codigo(false),
                Descricao = preco.Titulo,
                ValorUnitario = preco[preco[DateTime.Now.DayOfWeek]],
                Quantidade = 1
            };
            SalvarPesagem(pesagem);
            ImprimirComanda(pesagem, preco);
        }

        /// <summary>
        /// Only accepted requests update the timestamp. With a 1.5 s interval, taps at 0 s, 1.0 s
        /// and 1.6 s print at 0 s and 1.6 s. Slips triggered by the scale never pass through here.
        /// </summary>
        private static bool PodeEmitirComanda() {
            if (DateTime.Now - _ultimaComandaEmitida < IntervaloEmissaoComandas)
                return false;

            _ultimaComandaEmitida = DateTime.Now;
            return true;
        }

        private void ImprimirComanda(PesagemEntity pesagem, PrecoEntity preco) {
            try {
                // FraseAleatoria is null when no phrases were loaded, and preco is null for free
                // slips.
                var model = new ComandaModel(_empresa, FraseAleatoria, ModeloComanda, _configuracaoComanda, pesagem, preco, _complementos);
                using var container = AppContainerFactory.New();
                container.Resolve<IServicoComanda>().Imprimir(model);
            }
            catch (Exception ex) {
                // A printing failure is logged; the weighing already saved stays saved.
                LogService.Error(ex);
            }
        }

        private void CarregarDependencias() {
            // Settings and lists are read once here, so later changes reach the terminal only
            // through a new instance.
            using var container = AppContainerFactory.New();
            var repoConfigBalanca = container.Resolve<IRepositorioConfiguracaoBalanca>();
            _configuracaoBalanca = repoConfigBalanca.ObterConfiguracaoBalanca();
            _servicoAfericao = container.Resolve<IServicoAfericao>();

            var repoPreco = container.Resolve<IRepositorioPreco>();
            _precos = repoPreco.ObterLista();

            var repoEmpresa = container.Resolve<IRepositorioEmpresa>();
            _empresa = repoEmpresa.ObterEmpresa();

            var repoFrase = container.Resolve<IRepositorioFrase>();
            _frases = repoFrase.ObterLista(true);

            var repoConfigComanda = container.Resolve<IRepositorioConfiguracaoComanda>();
            _configuracaoComanda = repoConfigComanda.ObterConfiguracaoComanda();

            var repo = container.Resolve<IRepositorioComplementoComanda>();
            _complementos = repo.Ativos();

            var repoConfigTerminal = container.Resolve<IRepositorioConfiguracaoTerminal>();
            ConfiguracaoTerminal = repoConfigTerminal.ObterConfiguracaoTerminal();
        }

        private void AtualizarNumeroUltimaComandaEmitida() {
            // Derived from the in-memory slip configuration; NumeroProximaComanda 101 displays
            // 100.
            NumeroUltimaComandaEmitida = _configuracaoComanda.NumeroProximaComanda - 1;
        }

        private void IniciarTimerData() {
            _timerData = new DispatcherTimer {Interval = TimeSpan.FromSeconds(5)};
            // Agora is computed on each read, so raising PropertyChanged every 5 s is what moves
            // the displayed clock forward; Dispose stops it.
            _timerData.Tick += (s, e) => OnPropertyChanged(nameof(Agora));
            _timerData.Start();
        }
    }
}
