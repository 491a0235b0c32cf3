/*
 * Licence screen: shows the stored activation (IServicoAtivacao.ObterAtivacao, which asks the licence server only
 * when none is stored) and refreshes it from the licence server on request (AtualizarDadosAtivacao). When the
 * server gives no activation, the stored one stays as it was.
 */
using System;
using System.Threading.Tasks;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Log;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;
using Dominio.Ativacao.Entidades;
using Dominio.Ativacao.Servicos;
using GalaSoft.MvvmLight.CommandWpf;

namespace Cyriren.Application.Ativacao.ViewModel
{
    public class AtivacaoViewModel : BaseViewModel
    {
        private AtivacaoEntity _ativacao;

        public AtivacaoViewModel()
        {
            // The button is disabled while Busy is set, and the Busy setter makes WPF ask
            // CanExecute again.
            AtualizarCommand = new RelayCommand(AtualizarAsync, () => !Busy);

            // Set before the load starts, so the button stays disabled until the stored activation
            // arrives.
            Busy = true;
            // The service runs on a pool thread. The continuation runs on the synchronization
            // context that was current when the view model was built, so Ativacao and the dialogs
            // are touched there.
            Task.Factory
                .StartNew(() => Executar(servico => servico.ObterAtivacao()))
                .ContinueWith(task =>
                {
                    Busy = false;
                    // A failed load is only logged, and Ativacao then stays null.
                    if (task.IsFaulted)
                        LogService.Error(task.Exception);
                    else
                        Ativacao = task.Result;
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public RelayCommand AtualizarCommand { get; }

        /// <summary>The identifier of this computer that the licence is bound to.</summary>
        public string Identificacao => FingerPrint.Id;

        public AtivacaoEntity Ativacao
        {
            get => _ativacao;
            set
            {
                _ativacao = value;
                OnPropertyChanged();
            }
        }

        private void AtualizarAsync()
        {
            Busy = true;
            Task.Factory
                .StartNew(() => Executar(servico => servico.AtualizarDadosAtivacao()))
                .ContinueWith(task =>
                {
                    Busy = false;
                    if (task.IsFaulted)
                    {
                        // task.Exception is an AggregateException, and Dialog.Exception shows its
                        // innermost message.
                        Dialog.Exception(task.Exception);
                        return;
                    }

                    // A null result leaves Ativacao unchanged and only informs the user.
                    if (task.Result == null)
                    {
                        Dialog.Info("O servidor de licenças não confirmou a ativação. Os dados da licença não foram alterados.", "Licença");
                        return;
                    }

                    Ativacao = task.Result;
                    Dialog.Success("Os dados da licença foram atualizados com sucesso!", "Sucesso!");
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Each call builds its own container, resolves the service from it, and commits the unit
        /// of work before the container is disposed, so whatever the action changed is saved. If
        /// the action throws, Commit is skipped and the exception faults the calling task.
        /// </summary>
        private static AtivacaoEntity Executar(Func<IServicoAtivacao, AtivacaoEntity> acao)
        {
            using (var container = AppContainerFactory.New())
            {
                var ativacao = acao(container.Resolve<IServicoAtivacao>());

                container.Resolve<IUnitOfWork>().Commit();

                return ativacao;
            }
        }
    }
}
