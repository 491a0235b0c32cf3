/*
 * Works out which optional fields the time-slot form shows, from three table settings: pricing
 * mode, all-you-can-eat policy and use of codes. All six flags are recomputed at construction and
 * again on every PropertyChanged of the table. Each flag raises its own change notification for
 * the bindings. The common-day and special-day flags are always given the same value.
 */
#region

using Cyriren.Wpf.Notification;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;

#endregion

namespace Cyriren.Application.Cadastro.Preco.Models
{
    public class PrecoHorarioControleVisualizacaoModel : NotifyPropertyChanged
    {
        #region Fields

        private bool _codigoAVontadeDiaComum;
        private bool _codigoAVontadeDiaEspecial;
        private bool _codigoDiaComum;
        private bool _codigoDiaEspecial;

        private readonly PrecoEntity _preco;
        private bool _valorAVontadeDiaComum;
        private bool _valorAVontadeDiaEspecial;

        #endregion

        #region Initialize

        public PrecoHorarioControleVisualizacaoModel(PrecoEntity preco)
        {
            // With a null table nothing subscribes and every flag stays false, which hides all the
            // optional fields.
            if (preco == null) return;

            _preco = preco;
            // Any property change of the table recomputes every flag, not only changes to the
            // three settings read.
            _preco.PropertyChanged += (s, e) => Update();

            Update();
        }

        #endregion

        #region Properties

        public bool ValorAVontadeDiaComum
        {
            get { return _valorAVontadeDiaComum; }
            set
            {
                _valorAVontadeDiaComum = value;
                OnPropertyChanged("ValorAVontadeDiaComum");
            }
        }
        public bool ValorAVontadeDiaEspecial
        {
            get { return _valorAVontadeDiaEspecial; }
            set
            {
                _valorAVontadeDiaEspecial = value;
                OnPropertyChanged("ValorAVontadeDiaEspecial");
            }
        }
        public bool CodigoDiaComum
        {
            get { return _codigoDiaComum; }
            set
            {
                _codigoDiaComum = value;
                OnPropertyChanged("CodigoDiaComum");
            }
        }
        public bool CodigoDiaEspecial
        {
            get { return _codigoDiaEspecial; }
            set
            {
                _codigoDiaEspecial = value;
                OnPropertyChanged("CodigoDiaEspecial");
            }
        }
        public bool CodigoAVontadeDiaComum
        {
            get { return _codigoAVontadeDiaComum; }
            set
            {
                _codigoAVontadeDiaComum = value;
                OnPropertyChanged("CodigoAVontadeDiaComum");
            }
        }
        public bool CodigoAVontadeDiaEspecial
        {
            get { return _codigoAVontadeDiaEspecial; }
            set
            {
                _codigoAVontadeDiaEspecial = value;
                OnPropertyChanged("CodigoAVontadeDiaEspecial");
            }
        }
        #endregion



        #region Metodos

        private void Update()
        {
            // All-you-can-eat values need the policy turned on in a weighed (not fixed-price) mode. For
            // example, PorQuilo with the policy on gives true; PrecoFixo gives false (its table clears
            // the policy).
            ValorAVontadeDiaComum = _preco.Modalidade != ModalidadePreco.PrecoFixo && _preco.UtilizarPoliticaAVontade;
            ValorAVontadeDiaEspecial = _preco.Modalidade != ModalidadePreco.PrecoFixo && _preco.UtilizarPoliticaAVontade;

            // Code fields depend only on UtilizarCodigo, whatever the pricing mode.
            CodigoDiaComum = _preco.UtilizarCodigo;
            CodigoDiaEspecial = _preco.UtilizarCodigo;

            // All-you-can-eat code fields need all three settings. For example, per kilo with
            // the policy on but codes off hides these fields while still showing the
            // all-you-can-eat values.
            CodigoAVontadeDiaComum = _preco.Modalidade != ModalidadePreco.PrecoFixo && _preco.UtilizarPoliticaAVontade && _preco.UtilizarCodigo;
            CodigoAVontadeDiaEspecial = _preco.Modalidade != ModalidadePreco.PrecoFixo && _preco.UtilizarPoliticaAVontade && _preco.UtilizarCodigo;

        }

        #endregion
    }
}
