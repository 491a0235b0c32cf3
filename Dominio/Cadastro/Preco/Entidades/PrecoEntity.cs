/*
 * Holds a price configuration that maps each weekday to a price tier (Comum, Especial, Especial2),
 * with a price, an all-you-can-eat value and optional codes per tier, and can defer to time-of-day
 * entries in Horarios. Every setter raises OnPropertyChanged. Several setters cascade: changing a
 * lower tier's price or code also updates the next tier when that tier still equals the old value.
 * Lookups go from day of week to TipoPreco through the DayOfWeek indexer, then to a price through
 * the TipoPreco indexer or to a code through Codigo. Both of these try HorarioAtual first, which
 * applies only when UtilizarPrecosPorHorario is true and an entry covers the current minute.
 */
using System;
using System.Linq;
using Dominio.Cadastro.Preco.Enum;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Preco.Entidades {
    /// <summary>
    /// Change notification comes from OnPropertyChanged, which is inherited from BaseEntity; no
    /// setter here compares old and new values before notifying.
    /// </summary>
    public class PrecoEntity : BaseEntity {
        private int? _codigoAVontadeDiaComum;
        private int? _codigoAVontadeDiaEspecial;
        private int? _codigoAVontadeDiaEspecial2;
        private int? _codigoDiaComum;
        private int? _codigoDiaEspecial;
        private int? _codigoDiaEspecial2;
        private TipoPreco _domingo;
        private System.Collections.ObjectModel.ObservableCollection<PrecoHorarioEntity> _horarios;
        private ModalidadePreco _modalidade;
        private bool _padrao;
        private decimal _precoComum;
        private decimal _precoEspecial;
        private decimal _precoEspecial2;
        private TipoPreco _quarta;
        private TipoPreco _quinta;
        private TipoPreco _sabado;
        private TipoPreco _segunda;
        private TipoPreco _sexta;
        private decimal _tara;
        private System.Windows.Input.Key _teclaAtalho;
        private TipoPreco _terca;
        private string _titulo;
        private string _tituloAVontade;
        private bool _utilizarCodigo;
        private bool _utilizarPoliticaAVontade;
        private bool _utilizarPrecosPorHorario;
        private decimal _valorAVontadeDiaComum;
        private decimal _valorAVontadeDiaEspecial;
        private decimal _valorAVontadeDiaEspecial2;

        /// <summary>
        /// The defaults put weekdays on the Comum tier and the weekend on Especial, with codes and
        /// time-of-day pricing off.
        /// </summary>
        public PrecoEntity() {
            Id = Guid.NewGuid();
            TeclaAtalho = System.Windows.Input.Key.NumPad1;
            Segunda = TipoPreco.Comum;
            Terca = TipoPreco.Comum;
            Quarta = TipoPreco.Comum;
            Quinta = TipoPreco.Comum;
            Sexta = TipoPreco.Comum;
            Sabado = TipoPreco.Especial;
            Domingo = TipoPreco.Especial;
            UtilizarCodigo = false;
            Modalidade = ModalidadePreco.PorQuilo;
            UtilizarPrecosPorHorario = false;
            // Assigning through the property rather than the field subscribes
            // HorariosCollectionChanged, so adding or removing schedule entries also raises a
            // Horarios change.
            Horarios = new System.Collections.ObjectModel.ObservableCollection<PrecoHorarioEntity>();
        }

        public Guid Id { get; set; }

        public ModalidadePreco Modalidade {
            get => _modalidade;
            set {
                _modalidade = value;
                // Only PrecoFixo resets anything; other modalities leave the all-you-can-eat
                // settings and Padrao as they were.
                if (value == ModalidadePreco.PrecoFixo) {
                    Padrao = false;
                    UtilizarPoliticaAVontade = false;
                    // The values are zeroed in this order, so the cascades in their setters run
                    // first and the explicit assignments that follow make all three zero either
                    // way; the codes are nulled the same way.
                    ValorAVontadeDiaComum = 0;
                    ValorAVontadeDiaEspecial = 0;
                    ValorAVontadeDiaEspecial2 = 0;
                    CodigoAVontadeDiaComum = null;
                    CodigoAVontadeDiaEspecial = null;
                    CodigoAVontadeDiaEspecial2 = null;
                }

                OnPropertyChanged(nameof(Modalidade));
            }
        }

        public string Titulo {
            get => _titulo;
            set {
                _titulo = value;
                OnPropertyChanged(nameof(Titulo));
            }
        }

        public string TituloAVontade {
            get => _tituloAVontade;
            set {
                // Normalises a "{0}" placeholder to "%T", so "{0} livre" is stored as "%T livre";
                // null stays null.
                _tituloAVontade = value?.Replace("{0}", "%T");
                OnPropertyChanged(nameof(TituloAVontade));
            }
        }

        public bool Padrao {
            get => _padrao;
            set {
                _padrao = value;
                OnPropertyChanged(nameof(Padrao));
            }
        }

        public System.Windows.Input.Key TeclaAtalho {
            get => _teclaAtalho;
            set {
                _teclaAtalho = value;
                OnPropertyChanged(nameof(TeclaAtalho));
            }
        }

        public decimal PrecoComum {
            get => _precoComum;
            set {
                // This compares against the old _precoComum, so it must run before the field is
                // overwritten. Example: Comum, Especial and Especial2 are all 10, and Comum is set
                // to 12; Especial then follows to 12, and its own setter moves Especial2 to 12. If
                // Especial were 15, only Comum would change.
                if (PrecoEspecial == _precoComum)
                    PrecoEspecial = value;

                _precoComum = value;
                OnPropertyChanged(nameof(PrecoComum));
            }
        }

        public decimal PrecoEspecial {
            get => _precoEspecial;
            set {
                // This is the same follow-the-leader rule one tier down: Especial2 tracks Especial
                // only while the two are equal.
                if (PrecoEspecial2 == _precoEspecial)
                    PrecoEspecial2 = value;

                _precoEspecial = value;
                OnPropertyChanged(nameof(PrecoEspecial));
            }
        }

        public decimal PrecoEspecial2 {
            get => _precoEspecial2;
            set {
                _precoEspecial2 = value;
                OnPropertyChanged(nameof(PrecoEspecial2));
            }
        }

        public decimal Tara {
            get => _tara;
            set {
                _tara = value;
                OnPropertyChanged(nameof(Tara));
            }
        }

        public TipoPreco Segunda {
            get => _segunda;
            set {
                _segunda = value;
                OnPropertyChanged(nameof(Segunda));
            }
        }

        public TipoPreco Terca {
            get => _terca;
            set {
                _terca = value;
                OnPropertyChanged(nameof(Terca));
            }
        }

        public TipoPreco Quarta {
            get => _quarta;
            set {
                _quarta = value;
                OnPropertyChanged(nameof(Quarta));
            }
        }

        public TipoPreco Quinta {
            get => _quinta;
            set {
                _quinta = value;
                OnPropertyChanged(nameof(Quinta));
            }
        }

        public TipoPreco Sexta {
            get => _sexta;
            set {
                _sexta = value;
                OnPropertyChanged(nameof(Sexta));
            }
        }

        public TipoPreco Sabado {
            get => _sabado;
            set {
                _sabado = value;
                OnPropertyChanged(nameof(Sabado));
            }
        }

        public TipoPreco Domingo {
            get => _domingo;
            set {
                _domingo = value;
                OnPropertyChanged(nameof(Domingo));
            }
        }

        public bool UtilizarPoliticaAVontade {
            get => _utilizarPoliticaAVontade;
            set {
                _utilizarPoliticaAVontade = value;
                OnPropertyChanged(nameof(UtilizarPoliticaAVontade));
                // The default title is filled only when the policy is being enabled and no title
                // exists. The change for UtilizarPoliticaAVontade is raised before the title is
                // set.
                if (value && String.IsNullOrEmpty(TituloAVontade))
                    TituloAVontade = "%T à vontade";
            }
        }

        public decimal ValorAVontadeDiaComum {
            get => _valorAVontadeDiaComum;
            set {
                // The all-you-can-eat values cascade like the prices: Especial follows Comum, and
                // Especial2 follows Especial, while each still equals the old value.
                if (ValorAVontadeDiaEspecial == _valorAVontadeDiaComum)
                    ValorAVontadeDiaEspecial = value;

                _valorAVontadeDiaComum = value;
                OnPropertyChanged(nameof(ValorAVontadeDiaComum));
            }
        }

        public decimal ValorAVontadeDiaEspecial {
            get => _valorAVontadeDiaEspecial;
            set {
                if (ValorAVontadeDiaEspecial2 == _valorAVontadeDiaEspecial)
                    ValorAVontadeDiaEspecial2 = value;

                _valorAVontadeDiaEspecial = value;
                OnPropertyChanged(nameof(ValorAVontadeDiaEspecial));
            }
        }

        public decimal ValorAVontadeDiaEspecial2 {
            get => _valorAVontadeDiaEspecial2;
            set {
                _valorAVontadeDiaEspecial2 = value;
                OnPropertyChanged(nameof(ValorAVontadeDiaEspecial2));
            }
        }

        public bool UtilizarCodigo {
            get => _utilizarCodigo;
            set {
                _utilizarCodigo = value;
                OnPropertyChanged(nameof(UtilizarCodigo));
            }
        }

        public int? CodigoDiaComum {
            get => _codigoDiaComum;
            set {
                // Each code setter pushes the new value to the codes that still match the old one,
                // and null equals null under lifted equality. Example: all six codes are null and
                // CodigoDiaComum is set to 5. CodigoDiaEspecial becomes 5, which in turn sets
                // CodigoDiaEspecial2 and CodigoAVontadeDiaEspecial, and that sets
                // CodigoAVontadeDiaEspecial2. CodigoAVontadeDiaComum then becomes 5 without a
                // further cascade, because CodigoAVontadeDiaEspecial is already 5.
                if (CodigoDiaEspecial == _codigoDiaComum)
                    CodigoDiaEspecial = value;

                // The all-you-can-eat code for the same tier follows the plain code, so enabling
                // codes once fills both columns.
                if (CodigoAVontadeDiaComum == _codigoDiaComum)
                    CodigoAVontadeDiaComum = value;

                _codigoDiaComum = value;
                OnPropertyChanged(nameof(CodigoDiaComum));
            }
        }

        public int? CodigoDiaEspecial {
            get => _codigoDiaEspecial;
            set {
                if (CodigoDiaEspecial2 == _codigoDiaEspecial)
                    CodigoDiaEspecial2 = value;

                if (CodigoAVontadeDiaEspecial == _codigoDiaEspecial)
                    CodigoAVontadeDiaEspecial = value;

                _codigoDiaEspecial = value;
                OnPropertyChanged(nameof(CodigoDiaEspecial));
            }
        }

        public int? CodigoDiaEspecial2 {
            get => _codigoDiaEspecial2;
            set {
                // Especial2 has no higher tier, so its only follower is the matching
                // all-you-can-eat code.
                if (CodigoAVontadeDiaEspecial2 == _codigoDiaEspecial2)
                    CodigoAVontadeDiaEspecial2 = value;

                _codigoDiaEspecial2 = value;
                OnPropertyChanged(nameof(CodigoDiaEspecial2));
            }
        }

        public int? CodigoAVontadeDiaComum {
            get => _codigoAVontadeDiaComum;
            set {
                // The all-you-can-eat codes cascade only among themselves, Comum to Especial to
                // Especial2; they never push values back to the plain codes.
                if (CodigoAVontadeDiaEspecial == _codigoAVontadeDiaComum)
                    CodigoAVontadeDiaEspecial = value;

                _codigoAVontadeDiaComum = value;
                OnPropertyChanged(nameof(CodigoAVontadeDiaComum));
            }
        }

        public int? CodigoAVontadeDiaEspecial {
            get => _codigoAVontadeDiaEspecial;
            set {
                if (CodigoAVontadeDiaEspecial2 == _codigoAVontadeDiaEspecial)
                    CodigoAVontadeDiaEspecial2 = value;

                _codigoAVontadeDiaEspecial = value;
                OnPropertyChanged(nameof(CodigoAVontadeDiaEspecial));
            }
        }

        public int? CodigoAVontadeDiaEspecial2 {
            get => _codigoAVontadeDiaEspecial2;
            set {
                _codigoAVontadeDiaEspecial2 = value;
                OnPropertyChanged(nameof(CodigoAVontadeDiaEspecial2));
            }
        }

        public bool UtilizarPrecosPorHorario {
            get => _utilizarPrecosPorHorario;
            set {
                _utilizarPrecosPorHorario = value;
                OnPropertyChanged(nameof(UtilizarPrecosPorHorario));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<PrecoHorarioEntity> Horarios {
            get => _horarios;
            set {
                _horarios = value;
                // A null collection is accepted; HorarioAtual uses a null-conditional call so
                // lookups then fall back to the base prices.
                if (value != null)
                    value.CollectionChanged += HorariosCollectionChanged;

                OnPropertyChanged(nameof(Horarios));
            }
        }

        /// <summary>
        /// This is recomputed on every read from the local clock, so consecutive reads can return
        /// different entries across a minute boundary.
        /// </summary>
        public PrecoHorarioEntity HorarioAtual {
            get {
                if (!UtilizarPrecosPorHorario)
                    return null;

                var now = DateTime.Now.TimeOfDay;
                // The time is truncated to whole minutes and compared as ticks, so Inicio and Fim
                // are tick counts. Example: 14:37:52 becomes the ticks of 14:37:00, which matches
                // an entry with Inicio 14:00 and Fim 14:37, because both ends are inclusive.
                var agora = new TimeSpan(now.Hours, now.Minutes, 0).Ticks;
                // When entries overlap, the first one in collection order wins.
                return Horarios?.FirstOrDefault(f => agora >= f.Inicio && agora <= f.Fim);
            }
        }

        /// <summary>
        /// The default arm is reached only for values outside the seven defined days.
        /// </summary>
        public TipoPreco this[DayOfWeek dayOfWeek] => dayOfWeek switch
                                                      {
                                                          DayOfWeek.Monday    => Segunda,
                                                          DayOfWeek.Tuesday   => Terca,
                                                          DayOfWeek.Wednesday => Quarta,
                                                          DayOfWeek.Thursday  => Quinta,
                                                          DayOfWeek.Friday    => Sexta,
                                                          DayOfWeek.Saturday  => Sabado,
                                                          DayOfWeek.Sunday    => Domingo,
                                                          _                   => TipoPreco.Comum
                                                      };

        public decimal this[TipoPreco tipoPreco] {
            get {
                var horario = HorarioAtual;
                // A matching schedule entry replaces all three base prices; there is no per-tier
                // fallback to PrecoComum and the others.
                if (horario != null)
                    return horario[tipoPreco];

                // A tier value outside the three known ones is priced as Comum.
                return tipoPreco switch {
                           TipoPreco.Comum    => PrecoComum,
                           TipoPreco.Especial => PrecoEspecial,
                           TipoPreco.Especial2 => PrecoEspecial2,
                           _                  => PrecoComum
                       };
            }
        }

        /// <summary>
        /// Collection edits do not change the Horarios reference, so this re-raises Horarios to
        /// refresh anything bound to it.
        /// </summary>
        private void HorariosCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => OnPropertyChanged(nameof(Horarios));

        /// <summary>
        /// When UtilizarCodigo is off, this returns null even if a schedule entry would supply a
        /// code. Otherwise today's tier comes from the local day of week.
        /// </summary>
        public int? Codigo(bool aVontade) {
            if (!UtilizarCodigo)
                return null;
            
            return Codigo(this[DateTime.Now.DayOfWeek], aVontade);
        }

        private int? Codigo(TipoPreco tipoPreco, bool aVontade) {
            var horario = HorarioAtual;
            // A matching schedule entry decides the code through its own Codigo method, so the
            // entity's six code properties are ignored during that time slot.
            if (horario != null)
                return horario.Codigo(tipoPreco, aVontade);

            switch (tipoPreco) {
                case TipoPreco.Comum:
                    return !aVontade ? CodigoDiaComum : CodigoAVontadeDiaComum;
                case TipoPreco.Especial:
                    return !aVontade ? CodigoDiaEspecial : CodigoAVontadeDiaEspecial;
                case TipoPreco.Especial2:
                    return !aVontade ? CodigoDiaEspecial2 : CodigoAVontadeDiaEspecial2;
            }

            // This is reached only for a tier outside the three handled cases, and no code is
            // returned.
            return null;
        }
    }
}
