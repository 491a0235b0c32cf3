/*
 * Backs the dialog that adds or edits one time slot of a price table. The constructor links the
 * slot to its table and sets Item from horario.Clone(). Setting Item attaches the validator and
 * rebuilds Show from the slot's table, and Show decides which fields the form displays. Save and
 * cancel only raise events carrying Item. Storing the slot and closing the window are left to the
 * subscriber.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using FluentValidation;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.Application.Cadastro.Preco.Models;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Wpf.Dialogs;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Cadastro.Preco.Servicos;
using Cyriren.Application.Cadastro.Preco.View;
using Cyriren.Wpf.ViewModel;
using Cyriren.Legacy.UnitOfWork;

#endregion

namespace Cyriren.Application.Cadastro.Preco.ViewModel
{
    public class PrecoHorarioEditarViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Static, so the list of slot times is built once and shared by every instance of this
        /// view model.
        /// </summary>
        private static List<long> _horarios;
        private PrecoHorarioEntity _item;
        private PrecoHorarioControleVisualizacaoModel _show;

        #endregion

        #region Initialize

        /// <summary>
        /// Used when adding a slot: it starts from a new, empty slot entity.
        /// </summary>
        public PrecoHorarioEditarViewModel(PrecoEntity preco) : this(preco, new PrecoHorarioEntity()){}

        private readonly IValidator<PrecoHorarioEntity> _validator = AppContainerFactory.Resolve<IValidator<PrecoHorarioEntity>>();

        public PrecoHorarioEditarViewModel(PrecoEntity preco, PrecoHorarioEntity horario)
        {
            // Set before the clone is taken. The Item setter builds Show from Item.Preco, and a
            // model built from a null Preco leaves every visibility flag false.
            horario.Preco = preco;

            // Comandos
            SalvarCommand = new RelayCommand(Salvar, PodeSalvar);
            CancelarCommand = new RelayCommand(Cancelar, PodeCancelar);

            // The form edits the result of Clone. The editing caller applies it back to the listed
            // slot only on save.
            Item = horario.Clone();
        }

        #endregion

        #region Commands

        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }

        #endregion

        #region Public Properties

        public PrecoHorarioEntity Item
        {
            get { return _item; }
            set
            {
                _item = value;
                // The validator is attached on every assignment, so HasErrors (read by PodeSalvar)
                // uses these rules.
                value?.SetValidator(_validator);
                // A new visibility model is built for each Item. A null Item gives a model with
                // all flags false.
                Show = new PrecoHorarioControleVisualizacaoModel(value?.Preco);
                OnPropertyChanged("Item");
            }
        }

        public PrecoHorarioControleVisualizacaoModel Show
        {
            get { return _show; }
            set
            {
                _show = value;
                OnPropertyChanged("Show");
            }
        }

        /// <summary>
        /// Times of day from 00:05 to 23:55 in five-minute steps, stored as TimeSpan ticks, which
        /// gives 287 entries. For example, 00:05 is 5 × 60 × 10,000,000 = 3,000,000,000 ticks.
        /// </summary>
        public List<long> Horarios
        {
            get
            {
                if (_horarios != null) return _horarios;

                _horarios = new List<long>();
                // Starts at 5 minutes and stops before 24 hours, so 00:00 is never offered.
                for (var time = TimeSpan.FromMinutes(5); time < TimeSpan.FromHours(24); time = time.Add(TimeSpan.FromMinutes(5)))
                {
                    _horarios.Add(time.Ticks);
                }
                return _horarios;
            }
        }

        #endregion

        #region Events

        public event EventHandler<PrecoHorarioEntity> OnCancelar;
        public event EventHandler<PrecoHorarioEntity> OnSalvoComSucesso;

        #endregion

        #region Salvar

        private void Salvar()
        {
            // Nothing is persisted here; the subscriber receives the edited Item.
            OnSalvoComSucesso?.Invoke(this, Item);
        }

        private bool PodeSalvar()
        {
            // Enabled while not busy and while Item reports no validation errors. A null Item
            // counts as error-free.
            return (!Busy && !(Item?.HasErrors ?? false));
        }

        #endregion

        #region Cancelar

        private void Cancelar()
        {
            OnCancelar?.Invoke(this, Item);
        }

        private bool PodeCancelar()
        {
            return !Busy;
        }

        #endregion
    }
}
