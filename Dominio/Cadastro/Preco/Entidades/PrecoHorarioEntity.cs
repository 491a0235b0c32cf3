/*
 * Holds one time band of a price table: its start and end and, for each of the three TipoPreco day
 * types, a price, an à-vontade limit value and two optional codes. Setters raise
 * OnPropertyChanged, and changing Inicio or Fim also notifies Horario, the formatted band text.
 * The indexer, ValorAVontade and Codigo each pick the field matching a TipoPreco and fall back to
 * the Comum field for any other value. Update copies every editable value from another band, and
 * Clone builds a new instance with the same identity on top of it.
 */
using System;
using Dominio.Cadastro.Preco.Enum;
using Cyriren.Wpf.Entity;

namespace Dominio.Cadastro.Preco.Entidades
{
    public class PrecoHorarioEntity : BaseEntity
    {
        private long _inicio;
        private long _fim;
        /// <summary>
        /// Prices and à-vontade limits, one per day type (Comum, Especial, Especial2), matching the
        /// TipoPreco members.
        /// </summary>
        private decimal _precoComum;
        private decimal _precoEspecial;
        private decimal _precoEspecial2;
        private decimal _valorAVontadeDiaComum;
        private decimal _valorAVontadeDiaEspecial;
        private decimal _valorAVontadeDiaEspecial2;
        /// <summary>
        /// Codes are nullable, with null meaning no code was set; Codigo returns them as they are,
        /// null included.
        /// </summary>
        private int? _codigoDiaComum;
        private int? _codigoDiaEspecial;
        private int? _codigoDiaEspecial2;
        private int? _codigoAVontadeDiaComum;
        private int? _codigoAVontadeDiaEspecial;
        private int? _codigoAVontadeDiaEspecial2;

        public PrecoHorarioEntity()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Generated in the constructor; Clone copies it, so a clone and its source share the same
        /// Id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Key of the owning price table, kept beside the Preco reference; neither one raises a
        /// change notification.
        /// </summary>
        public Guid PrecoId { get; set; }

        public PrecoEntity Preco { get; set; }

        // Início e fim: horas do dia em ticks de TimeSpan.
        public long Inicio
        {
            get => _inicio;
            set
            {
                _inicio = value;
                OnPropertyChanged(nameof(Inicio));
                // Horario is computed from Inicio and Fim, so views bound to it refresh only
                // because this setter announces it too; without this line the displayed band would
                // stay stale.
                OnPropertyChanged(nameof(Horario));
            }
        }

        public long Fim
        {
            get => _fim;
            set
            {
                _fim = value;
                // Same reason as in Inicio: Horario depends on Fim.
                OnPropertyChanged(nameof(Fim));
                OnPropertyChanged(nameof(Horario));
            }
        }

        /// <summary>
        /// Price for the Comum day type; it is also what the indexer returns for any TipoPreco
        /// other than Especial or Especial2.
        /// </summary>
        public decimal PrecoComum
        {
            get => _precoComum;
            set
            {
                _precoComum = value;
                OnPropertyChanged(nameof(PrecoComum));
            }
        }

        public decimal PrecoEspecial
        {
            get => _precoEspecial;
            set
            {
                _precoEspecial = value;
                OnPropertyChanged(nameof(PrecoEspecial));
            }
        }

        public decimal PrecoEspecial2
        {
            get => _precoEspecial2;
            set
            {
                _precoEspecial2 = value;
                OnPropertyChanged(nameof(PrecoEspecial2));
            }
        }

        /// <summary>
        /// À-vontade limit for the Comum day type; ValorAVontade falls back to it the same way the
        /// indexer falls back to PrecoComum.
        /// </summary>
        public decimal ValorAVontadeDiaComum
        {
            get => _valorAVontadeDiaComum;
            set
            {
                _valorAVontadeDiaComum = value;
                OnPropertyChanged(nameof(ValorAVontadeDiaComum));
            }
        }

        public decimal ValorAVontadeDiaEspecial
        {
            get => _valorAVontadeDiaEspecial;
            set
            {
                _valorAVontadeDiaEspecial = value;
                OnPropertyChanged(nameof(ValorAVontadeDiaEspecial));
            }
        }

        public decimal ValorAVontadeDiaEspecial2
        {
            get => _valorAVontadeDiaEspecial2;
            set
            {
                _valorAVontadeDiaEspecial2 = value;
                OnPropertyChanged(nameof(ValorAVontadeDiaEspecial2));
            }
        }

        /// <summary>
        /// First of six codes; Codigo chooses among them by day type and by whether the à-vontade
        /// code is wanted.
        /// </summary>
        public int? CodigoDiaComum
        {
            get => _codigoDiaComum;
            set
            {
                _codigoDiaComum = value;
                OnPropertyChanged(nameof(CodigoDiaComum));
            }
        }

        public int? CodigoDiaEspecial
        {
            get => _codigoDiaEspecial;
            set
            {
                _codigoDiaEspecial = value;
                OnPropertyChanged(nameof(CodigoDiaEspecial));
            }
        }

        public int? CodigoDiaEspecial2
        {
            get => _codigoDiaEspecial2;
            set
            {
                _codigoDiaEspecial2 = value;
                OnPropertyChanged(nameof(CodigoDiaEspecial2));
            }
        }

        public int? CodigoAVontadeDiaComum
        {
            get => _codigoAVontadeDiaComum;
            set
            {
                _codigoAVontadeDiaComum = value;
                OnPropertyChanged(nameof(CodigoAVontadeDiaComum));
            }
        }

        public int? CodigoAVontadeDiaEspecial
        {
            get => _codigoAVontadeDiaEspecial;
            set
            {
                _codigoAVontadeDiaEspecial = value;
                OnPropertyChanged(nameof(CodigoAVontadeDiaEspecial));
            }
        }

        public int? CodigoAVontadeDiaEspecial2
        {
            get => _codigoAVontadeDiaEspecial2;
            set
            {
                _codigoAVontadeDiaEspecial2 = value;
                OnPropertyChanged(nameof(CodigoAVontadeDiaEspecial2));
            }
        }

        /// <summary>
        /// Formats both tick counts as TimeSpan with hh:mm. For example, Inicio = 414000000000
        /// (11:30) and Fim = 540000000000 (15:00) give "11:30 às 15:00". hh shows only the hours
        /// component, so a value of 24 hours or more loses its days part and 24 hours prints as
        /// "00:00".
        /// </summary>
        public string Horario => $@"{new TimeSpan(Inicio):hh\:mm} às {new TimeSpan(Fim):hh\:mm}";

        /// <summary>
        /// Price for a day type: Especial and Especial2 map to their own fields, while Comum or any
        /// other value, including an undefined cast, falls to PrecoComum. For example,
        /// this[TipoPreco.Especial2] returns PrecoEspecial2.
        /// </summary>
        public decimal this[TipoPreco tipoPreco] => tipoPreco switch
                                                    {
                                                        TipoPreco.Especial  => PrecoEspecial,
                                                        TipoPreco.Especial2 => PrecoEspecial2,
                                                        _                   => PrecoComum
                                                    };

        /// <summary>
        /// Same mapping as the indexer, but over the à-vontade limits, with ValorAVontadeDiaComum
        /// as the fallback.
        /// </summary>
        public decimal ValorAVontade(TipoPreco tipoPreco) => tipoPreco switch
                                                             {
                                                                 TipoPreco.Especial  => ValorAVontadeDiaEspecial,
                                                                 TipoPreco.Especial2 => ValorAVontadeDiaEspecial2,
                                                                 _                   => ValorAVontadeDiaComum
                                                             };

        /// <summary>
        /// Picks one of six codes by day type and aVontade. For example, (Especial, true) gives
        /// CodigoAVontadeDiaEspecial and (Comum, false) gives CodigoDiaComum; the result is null
        /// when that code was never set.
        /// </summary>
        public int? Codigo(TipoPreco tipoPreco, bool aVontade) => tipoPreco switch
                                                                  {
                                                                      TipoPreco.Especial  => !aVontade ? CodigoDiaEspecial : CodigoAVontadeDiaEspecial,
                                                                      TipoPreco.Especial2 => !aVontade ? CodigoDiaEspecial2 : CodigoAVontadeDiaEspecial2,
                                                                      _                   => !aVontade ? CodigoDiaComum : CodigoAVontadeDiaComum
                                                                  };

        /// <summary>
        /// Copies the two times, three prices, three à-vontade values and six codes through the
        /// setters, so each raises its notification; Id, PrecoId and Preco are left untouched. A
        /// null horario throws NullReferenceException on the first read.
        /// </summary>
        public void Update(PrecoHorarioEntity horario)
        {
            Inicio = horario.Inicio;
            Fim = horario.Fim;
            PrecoComum = horario.PrecoComum;
            PrecoEspecial = horario.PrecoEspecial;
            PrecoEspecial2 = horario.PrecoEspecial2;
            ValorAVontadeDiaComum = horario.ValorAVontadeDiaComum;
            ValorAVontadeDiaEspecial = horario.ValorAVontadeDiaEspecial;
            ValorAVontadeDiaEspecial2 = horario.ValorAVontadeDiaEspecial2;
            CodigoDiaComum = horario.CodigoDiaComum;
            CodigoDiaEspecial = horario.CodigoDiaEspecial;
            CodigoDiaEspecial2 = horario.CodigoDiaEspecial2;
            CodigoAVontadeDiaComum = horario.CodigoAVontadeDiaComum;
            CodigoAVontadeDiaEspecial = horario.CodigoAVontadeDiaEspecial;
            CodigoAVontadeDiaEspecial2 = horario.CodigoAVontadeDiaEspecial2;
        }

        /// <summary>
        /// Returns a new instance with the same values and identity; the owning Preco is shared
        /// rather than copied.
        /// </summary>
        public PrecoHorarioEntity Clone()
        {
            // Identity and owner are set here because Update does not copy them.
            var clone = new PrecoHorarioEntity { Id = Id, PrecoId = PrecoId, Preco = Preco };
            // Every other value comes through Update, so a field added to the class must also be
            // copied there for Clone to carry it.
            clone.Update(this);
            return clone;
        }
    }
}
