/*
 * Polls the scale on a timer, reading the weight net of the current tare. It tracks consecutive
 * matching readings to decide when a plate is stable, removed or placed, and reports each case
 * through events. Each tick opens the port, reads through IServicoAfericao and feeds the result to
 * ContabilizarAfericao under a lock shared by all instances. Any exception clears the stability
 * state, so counting starts over on the next good reading. Desabilitar stops the ticks and closes
 * the port.
 */
using System;
using System.Timers;
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Afericao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Enum;
using Cyriren.Application.Operacional.Terminal.Model;
using Cyriren.Log;

namespace Cyriren.Application.Operacional.Terminal.Timers
{
    public class PesagemTimer : Timer
    {
        public PesagemTimer(
            IServicoAfericao servicoAfericao,
            ConfiguracaoBalancaEntity configuracao,
            PesagemModel pesagem)
        {
            _servicoAfericao = servicoAfericao;
            _configuracao = configuracao;
            _pesagem = pesagem;
            // The TimeSpan round trip leaves the configured millisecond value unchanged, so
            // IntervaloAfericoes is used as milliseconds.
            Interval = TimeSpan.FromMilliseconds(configuracao.IntervaloAfericoes).TotalMilliseconds;
            Elapsed += TimerElapsed;
        }

        private decimal Tara
        {
            get
            {
                // A price with no tare, or no current price, falls back to the plate tare from the
                // scale configuration.
                var tara = _pesagem.PrecoAtual?.Tara ?? decimal.Zero;
                if (tara == decimal.Zero)
                {
                    tara = _configuracao.TaraPrato;
                }
                return tara;
            }
        }

        public event EventHandler<AfericaoModel> QuandoAferidoComSucesso;
        public event EventHandler<AfericaoModel> QuandoPesagemForZero;
        public event EventHandler<AfericaoModel> QuandoEstiverEstabilizando;
        public event EventHandler<AfericaoModel> QuandoPesoEstiverEstabilizado;

        /// <summary>
        /// Static, so every PesagemTimer in the process serializes its port open-and-read, not only
        /// ticks of one instance.
        /// </summary>
        private static readonly object Lock = new object();

        private readonly IServicoAfericao _servicoAfericao;
        private readonly ConfiguracaoBalancaEntity _configuracao;
        private readonly PesagemModel _pesagem;

        private int _quantidadePesagensIguais;
        private bool _busy;
        private AfericaoModel _ultimaAfericao;
        private bool _estabilizado;

        /// <summary>
        /// A null reading clears all state. The first reading after a reset is only stored, as a
        /// baseline. Example with QuantidadeAfericoesNecessarias = 3 and readings 0, 0.5, 0.5, 0.5:
        /// the 0 is stored. The first 0.5 raises success and stabilizing, and the count becomes 1.
        /// The next two raise the count to 2, then 3, which raises QuandoPesoEstiverEstabilizado.
        /// Once stable, further matching readings return early, so the stabilized event fires only
        /// once per plate.
        /// </summary>
        private void ContabilizarAfericao(AfericaoModel afericao)
        {
            if (afericao == null)
            {
                _ultimaAfericao = null;
                _estabilizado = false;
                _quantidadePesagensIguais = 0;
                return;
            }

            if (_ultimaAfericao == null)
            {
                _ultimaAfericao = afericao;
                return;
            }

            if (_estabilizado && afericao.Igual(_ultimaAfericao.PesoAtual))
            {
                return;
            }

            // For this one scale model, an unstable flag after stabilization is ignored rather
            // than treated as the plate moving.
            if (_estabilizado && afericao.Instavel && _configuracao.ModeloBalanca == ModeloBalanca.UpxAcqua15)
            {
                return;
            }

            // For the other models, instability after stabilization drops the baseline, and the
            // next reading becomes a fresh start.
            if (_estabilizado && afericao.Instavel)
            {
                _ultimaAfericao = null;
                _estabilizado = false;
                _quantidadePesagensIguais = 0;
                QuandoEstiverEstabilizando?.Invoke(this, afericao);
                return;
            }

            QuandoAferidoComSucesso?.Invoke(this, afericao);

            // Fires only on the transition from a non-zero previous weight to zero, not on every
            // zero reading.
            if (afericao.PesoAtual == decimal.Zero && _ultimaAfericao.PesoAtual != decimal.Zero)
            {
                QuandoPesagemForZero?.Invoke(this, afericao);
            }

            if (afericao.PesoAtual != decimal.Zero && _ultimaAfericao.PesoAtual == decimal.Zero)
            {
                QuandoEstiverEstabilizando?.Invoke(this, afericao);
            }

            if (afericao.PesoAtual != decimal.Zero && afericao.Igual(_ultimaAfericao.PesoAtual))
            {
                _quantidadePesagensIguais++;
            }
            else
            {
                // A changed weight restarts the run at 1, counting the current reading; a zero
                // weight restarts it at 0, so an empty scale never counts as stable.
                _quantidadePesagensIguais = afericao.PesoAtual == decimal.Zero ? 0 : 1;
            }

            _estabilizado = _quantidadePesagensIguais >= _configuracao.QuantidadeAfericoesNecessarias;

            if (_estabilizado)
            {
                QuandoPesoEstiverEstabilizado?.Invoke(this, afericao);
            }

            _ultimaAfericao = afericao;
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on pool threads, so this flag makes a tick return
            // while a previous one is still reading.
            if (_busy)
            {
                return;
            }

            try
            {
                _busy = true;

                lock (Lock)
                {
                    if (!Enabled) return;
                    _servicoAfericao.AbrirPortaComunicacao(_configuracao);
                    var afericao = _servicoAfericao.ObterPesoAtual(Tara);
                    ContabilizarAfericao(afericao);
                }
            }
            catch (Exception exception)
            {
                _ultimaAfericao = null;
                _estabilizado = false;
                _quantidadePesagensIguais = 0;
                LogService.Error(exception);
            }
            finally
            {
                _busy = false;
            }
        }

        public void Desabilitar()
        {
            // Under the ticks' lock: a read in progress ends first, and a tick waiting on the lock
            // finds the timer stopped and leaves the port closed.
            lock (Lock)
            {
                Enabled = false;
                _servicoAfericao.FecharPortaComunicacao();
            }
        }
    }
}
