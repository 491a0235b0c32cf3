/*
 * Backs the form that creates or edits one price table and its time slots. With no id, the
 * constructor builds a new table holding one empty slot. With an id, it loads the table on a
 * worker task while Busy is set. Slots are added, edited and removed in memory through modal
 * windows driven by PrecoHorarioEditarViewModel. Nothing reaches the database until save, which
 * runs the price service and commits the unit of work in a fresh container on a worker task.
 * Cancelling and a finished save are reported to the owner through events.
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
using System.Threading.Tasks;

#endregion

namespace Cyriren.Application.Cadastro.Preco.ViewModel
{
    public class PrecoEditarViewModel : BaseViewModel
    {
        #region Fields

        private PrecoEntity _item;

        #endregion

        #region Initialize

        /// <summary>
        /// Resolved once per instance and attached to each table assigned to Item.
        /// </summary>
        private readonly IValidator<PrecoEntity> _validator = AppContainerFactory.Resolve<IValidator<PrecoEntity>>();

        public PrecoEditarViewModel(Guid? id = null)
        {
            // Comandos
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(Cancelar, PodeCancelar);

            AdicionarHorarioCommand = new RelayCommand(AdicionarHorario);
            EditarHorarioCommand = new RelayCommand<PrecoHorarioEntity>(EditarHorario, PodeEditarHorario);
            ExcluirHorarioCommand = new RelayCommand<PrecoHorarioEntity>(ExcluirHorario, PodeExcluirHorario);

            Iniciar(id);
        }

        #endregion

        #region Commands

        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }
        public RelayCommand AdicionarHorarioCommand { get; }
        public RelayCommand<PrecoHorarioEntity> EditarHorarioCommand { get; }
        public RelayCommand<PrecoHorarioEntity> ExcluirHorarioCommand { get; }

        #endregion

        #region Public Properties

        public PrecoEntity Item
        {
            get { return _item; }
            set
            {
                _item = value;
                value?.SetValidator(_validator);
                OnPropertyChanged("Item");
            }
        }

        #endregion

        #region Events

        public event EventHandler<PrecoEntity> OnCancelar;
        public event EventHandler<PrecoEntity> OnSalvoComSucesso;

        #endregion

        #region Iniciar

        private void Iniciar(Guid? id)
        {
            if (!id.HasValue)
            {
                Novo();
                return;
            }
            Editar(id.Value);
        }

        private void Novo()
        {
            var preco = new PrecoEntity();
            // The first slot's Preco is set so that it is linked to the new table, so a new table
            // always starts with one slot.
            var precoHorario = new PrecoHorarioEntity { Preco = preco };
            Item = preco;
            Item.Horarios.Add(precoHorario);
        }

        #endregion

        #region Obter

        private void Editar(Guid id)
        {
            ObterPorIdAsync(id);
        }

        private void ObterPorIdAsync(Guid id)
        {
            // Busy disables save and cancel until the load's continuation clears it.
            Busy = true;

            // ObterPorId assigns Item from the worker task. The continuation clears Busy whether
            // the load finished normally or threw, and shows the failure.
            Task.Factory.StartNew(() => ObterPorId(id))
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterPorId(Guid id)
        {
            // Each load resolves its repository from its own container, which is disposed when the
            // load ends.
            using (var container = AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioPreco>();
                Item = repositorio.ObterPorId(id);
            }
        }

        #endregion

        #region SalvarAsync

        private void SalvarAsync()
        {
            Busy = true;
            // Item is captured when the task runs. The continuation clears Busy on the UI thread
            // and then notifies the owner with Item, or shows why the save failed.
            Task.Factory.StartNew(() => Salvar(Item))
                .ContinueWith(completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception == null)
                        OnSalvoComSucesso?.Invoke(this, Item);
                    else
                        Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion

        #region Private Methods

        private static void Salvar(PrecoEntity item)
        {
            using (var container = AppContainerFactory.New())
            {
                var servico = container.Resolve<IServicoPreco>();
                // The service receives the whole table with its slots. The unit of work comes from
                // the same container, so the commit after it covers the service's changes.
                servico.Salvar(item);

                var uow = container.Resolve<IUnitOfWork>();
                uow.Commit();
            }
        }

        #endregion

        #region Salvar

        private bool PodeSalvar()
        {
            // Same rule as the slot form: not busy and no validation errors, with a null Item
            // treated as error-free.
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

        #region Acoes

        private void AdicionarHorario()
        {
            // The one-argument constructor starts a new slot already linked to this table.
            var viewModel = new PrecoHorarioEditarViewModel(Item);
            var view = new PrecoHorarioEditarView(viewModel);
            var window = NewModernWindow("Adicionar horário", view);

            viewModel.OnCancelar += (sender, horario) => window.Close();
            viewModel.OnSalvoComSucesso += (sender, horario) =>
            {
                // The slot joins Horarios only on save; cancelling leaves the collection
                // unchanged. ShowDialog blocks until one of these handlers closes the window.
                Item.Horarios.Add(horario);
                window.Close();
            };

            window.ShowDialog();
        }

        private void EditarHorario(PrecoHorarioEntity entity)
        {
            var viewModel = new PrecoHorarioEditarViewModel(Item, entity);
            var view = new PrecoHorarioEditarView(viewModel);
            var window = NewModernWindow("Editar horário", view);

            viewModel.OnCancelar += (sender, horario) => window.Close();
            viewModel.OnSalvoComSucesso += (sender, horario) =>
            {
                // The dialog edited the result of Clone. Calling Update on the listed slot applies
                // that result, so a cancelled edit leaves the listed slot unchanged.
                entity.Update(horario);
                window.Close();
            };

            window.ShowDialog();
        }

        private static bool PodeEditarHorario(PrecoHorarioEntity entity)
        {
            return entity != null;
        }

        private void ExcluirHorario(PrecoHorarioEntity entity)
        {
            // Removal is in memory only and reaches the database when the table is saved.
            Item.Horarios.Remove(entity);
        }

        private static bool PodeExcluirHorario(PrecoHorarioEntity entity)
        {
            return entity != null;
        }

        #endregion

        #region Utils

        /// <summary>
        /// Shared setup for both slot dialogs: the application's "BlankWindow" style, centred,
        /// borderless, not resizable, fixed at 520 × 475.
        /// </summary>
        private static ModernWindow NewModernWindow(string title, object content)
        {
            return new ModernWindow
            {
                Style = (Style) System.Windows.Application.Current.Resources["BlankWindow"],
                Title = title,
                Content = content,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                Width = 520,
                Height = 475
            };
        }

        #endregion
    }
}
