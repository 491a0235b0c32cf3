/*
 * Holds the weighing state behind the terminal screen: the active price, per-kilo value, weight,
 * computed total and the total shown to the customer. Setting Peso or ValorQuilo recalculates
 * Total. Total then decides whether the all-you-can-eat cap applies and recomputes the displayed
 * total. Number keys pressed in any window pick a price from the list, or request a free order or
 * a fixed-price item through events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Dominio.Cadastro.Preco.Extensions;
using Cyriren.Helpers;
using Cyriren.Wpf.Notification;

namespace Cyriren.Application.Operacional.Terminal.Model
{
    public class PesagemModel : NotifyPropertyChanged
    {
        private static PesagemModel _modeloTeclado;
        private static bool _eventosTecladoRegistrados;
        private readonly InformacaoTotalPesagem _informacaoTotalPesagem;
        private readonly PrecoEntity _precoPadrao;
        private readonly Dictionary<Key, PrecoEntity> _precos;
        private decimal _peso;
        private PrecoEntity _precoAtual;
        private decimal _total;
        private decimal _totalApresentadoAoCliente;
        private bool _utilizarPoliticaAVontade;
        private decimal _valorQuilo;

        public PesagemModel(
            InformacaoTotalPesagem informacaoTotalPesagem,
            IReadOnlyCollection<PrecoEntity> precos)
        {
            _informacaoTotalPesagem = informacaoTotalPesagem;
            // ToDictionary throws if two prices share the same TeclaAtalho.
            _precos = precos.ToDictionary(k => k.TeclaAtalho);
            // Null when the list is empty, which leaves PrecoAtual null and Codigo null.
            _precoPadrao = precos.FirstOrDefault(f => f.Padrao) ?? precos.FirstOrDefault();
            RegistrarEventosTeclado();
            SelecionarPrecoPadrao();
        }

        public PrecoEntity PrecoAtual
        {
            get => _precoAtual;
            // Changes are ignored while a plate is on the scale, so the price cannot switch
            // mid-weighing. The per-kilo value comes from the type of price the entity gives for
            // today's weekday.
            private set
            {
                if (Peso != decimal.Zero)
                {
                    return;
                }

                _precoAtual = value;
                OnPropertyChanged();

                if (value == null)
                {
                    return;
                }

                var diaSemana = DateTime.Now.DayOfWeek;
                var tipoPreco = value[diaSemana];
                ValorQuilo = value[tipoPreco];
            }
        }

        public int? Codigo => PrecoAtual?.Codigo(UtilizarPoliticaAVontade);

        public decimal Peso
        {
            get => _peso;
            set
            {
                _peso = value;
                OnPropertyChanged();
                CalcularTotal();
            }
        }

        public decimal ValorQuilo
        {
            get => _valorQuilo;
            private set
            {
                _valorQuilo = value;
                OnPropertyChanged();
                CalcularTotal();
            }
        }

        public decimal Total
        {
            get => _total;
            set
            {
                _total = value;
                OnPropertyChanged();
                // Order matters. The cap flag must be updated before the displayed total is
                // computed. Setting the flag also recomputes the displayed total, so it is
                // calculated twice per change.
                VerificarPoliticaAVontade();
                CalcularTotalApresentadoAoCliente();
            }
        }

        public bool UtilizarPoliticaAVontade
        {
            get => _utilizarPoliticaAVontade;
            set
            {
                _utilizarPoliticaAVontade = value;
                OnPropertyChanged();
                CalcularTotalApresentadoAoCliente();
            }
        }

        public decimal TotalApresentadoAoCliente
        {
            get => _totalApresentadoAoCliente;
            set
            {
                _totalApresentadoAoCliente = value.Truncate();
                OnPropertyChanged();
            }
        }

        public event EventHandler QuandoSolicitadoComandaLivre;
        public event EventHandler<PrecoEntity> QuandoSolicitadoPrecoFixo;

        private void VerificarPoliticaAVontade()
        {
            // Example: Peso 0.5 at ValorQuilo 60 gives Total 30. With ValorAVontade 25 and the
            // policy enabled, 30 ≥ 25 turns the cap on.
            UtilizarPoliticaAVontade = PrecoAtual != null
                                       && PrecoAtual.UtilizarPoliticaAVontade
                                       && Total >= PrecoAtual.ValorAVontade();
        }

        private void CalcularTotal()
        {
            Total = Peso * ValorQuilo;
        }

        private void CalcularTotalApresentadoAoCliente()
        {
            switch (_informacaoTotalPesagem)
            {
                case InformacaoTotalPesagem.TotalUtilizado:
                    TotalApresentadoAoCliente = Total;
                    break;
                // Continuing the example, TotalMaximo shows 25 once the cap applies, while
                // TotalUtilizado always shows the weighed 30.
                case InformacaoTotalPesagem.TotalMaximo:
                    TotalApresentadoAoCliente =
                        UtilizarPoliticaAVontade ? PrecoAtual.ValorAVontade() : Total;
                    break;
                default:
                    TotalApresentadoAoCliente = Total;
                    break;
            }
        }

        public void SelecionarPrecoPadrao()
        {
            PrecoAtual = _precoPadrao;
        }

        private void RegistrarEventosTeclado()
        {
            // A class handler catches KeyDown in every Window of the application. It cannot be
            // removed, so it is registered once and hands the keys to the newest model only.
            _modeloTeclado = this;
            if (_eventosTecladoRegistrados) return;
            _eventosTecladoRegistrados = true;
            EventManager.RegisterClassHandler(typeof(Window), UIElement.KeyDownEvent,
                new KeyEventHandler((sender, keyEventArgs) => _modeloTeclado.OnKeyDown(sender, keyEventArgs)));
        }

        private void OnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            SelecionarPreco(keyEventArgs.Key);
        }

        private void SelecionarPreco(Key key)
        {
            if (key == Key.D0 || key == Key.NumPad0 || key == Key.F12)
            {
                QuandoSolicitadoComandaLivre?.Invoke(this, null);
                return;
            }

            // In the WPF Key enum, adding 40 moves D1–D9 onto NumPad1–NumPad9, so top-row digits
            // find prices stored under numpad keys.
            if (key >= Key.D1 && key <= Key.D9)
            {
                key += 40;
            }

            if (!_precos.TryGetValue(key, out var precoEntity))
            {
                return;
            }

            if (precoEntity.Modalidade == ModalidadePreco.PrecoFixo)
            {
                QuandoSolicitadoPrecoFixo?.Invoke(this, precoEntity);
                return;
            }

            PrecoAtual = precoEntity;
        }

        /// <summary>
        /// Refreshes ValorQuilo for the current weekday on the existing price. Unlike the
        /// PrecoAtual setter, it applies even while weight is on the scale.
        /// </summary>
        public void SelecionarPrecoPorHorario()
        {
            if (PrecoAtual == null)
            {
                return;
            }

            var diaSemana = DateTime.Now.DayOfWeek;
            var tipoPreco = PrecoAtual[diaSemana];
            ValorQuilo = PrecoAtual[tipoPreco];
        }
    }
}
