/*
 * Edits the single scale configuration record, saves it, and tests the scale by reading its
 * current weight. Loading and saving run as background tasks with Busy raised, while the weight
 * test runs synchronously on the calling thread. Each operation opens and disposes its own
 * container from AppContainerFactory. Whenever Item is assigned, the shared validator is attached
 * to it, and its HasErrors result gates both the save and the weight-test commands.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Afericao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Repositorios;
using Dominio.Cadastro.Balanca.Configuracao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Validators;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Balanca.Configuracao.ViewModel
{
    public class ConfiguracaoBalancaEditarViewModel : BaseViewModel
    {
        public ConfiguracaoBalancaEditarViewModel()
        {
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            // Cancelling does not restore a copy; it reloads the stored configuration, which
            // replaces Item and throws away unsaved edits.
            CancelarCommand = new RelayCommand(ObterBalancaAsync);
            GerenciadorDeDispositivosCommand = new RelayCommand(GerenciadorDeDispositivos);
            ObterPesoAtualCommand = new RelayCommand(ObterPesoAtual, PodeObterPesoAtual);

            ObterBalancaAsync();
        }

        public RelayCommand SalvarCommand { get; }

        public RelayCommand CancelarCommand { get; }

        public RelayCommand ObterPesoAtualCommand { get; }

        public RelayCommand GerenciadorDeDispositivosCommand { get; }

        public ConfiguracaoBalancaEntity Item
        {
            get { return _item; }
            // Every time an entity is assigned, including each reload, the same validator instance
            // is attached to it. A null value skips this step.
            set
            {
                _item = value;
                _item?.SetValidator(_validator);
                OnPropertyChanged(nameof(Item));
            }
        }

        private ConfiguracaoBalancaEntity _item;

        private readonly ConfiguracaoBalancaEntityValidator _validator = new ConfiguracaoBalancaEntityValidator();

        private void ObterBalancaAsync()
        {
            Busy = true;

            // Busy is cleared on the UI thread, where a failed load is shown.
            Task
                .Factory
                .StartNew(ObterBalanca)
                .ContinueWith(completedTask =>
                              {
                                  Busy = false;

                                  if (completedTask.Exception != null)
                                      Dialog.Exception(completedTask.Exception);
                              },
                              TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterBalanca()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var repositorio = container.Resolve<IRepositorioConfiguracaoBalanca>();

                Item = repositorio.ObterConfiguracaoBalanca();
            }
        }

        private void SalvarAsync()
        {
            Busy = true;

            // The continuation is scheduled on the caller's synchronization context, so Busy is
            // reset and the success dialog, or the save's error, appears on the UI thread.
            Task
                .Factory
                .StartNew(() => { Salvar(Item); })
                .ContinueWith(completedTask =>
                              {
                                  Busy = false;

                                  if (completedTask.Exception == null)
                                      Dialog.Success("Os dados foram atualizados com sucesso!",
                                                     "Sucesso!");
                                  else
                                      Dialog.Exception(completedTask.Exception);
                              },
                              TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static void Salvar(ConfiguracaoBalancaEntity item)
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var service = container.Resolve<IServicoConfiguracaoBalanca>();

                // The service's Salvar stages the change; it is persisted only by the Commit that
                // follows in the same container.
                service.Salvar(item);

                var unitOfWork = container.Resolve<IUnitOfWork>();

                unitOfWork.Commit();
            }
        }

        private static void GerenciadorDeDispositivos()
        {
            // Opens Windows Device Manager through the shell, so the user can check which COM port
            // the scale is on.
            Process.Start("devmgmt.msc");
        }

        private void ObterPesoAtual()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var servicoAfericao = container.Resolve<IServicoAfericao>();

                // The port is opened with the settings in Item, read once using Item.TaraPrato,
                // and closed before the result is checked. This means the port is closed even when
                // no reading came back.
                servicoAfericao.AbrirPortaComunicacao(Item);

                AfericaoModel afericaoModel = servicoAfericao.ObterPesoAtual(Item.TaraPrato);

                servicoAfericao.FecharPortaComunicacao();

                // A null reading is the only sign of failure checked here; the user gets an info
                // dialog and nothing is copied.
                if (afericaoModel == null)
                {
                    Dialog.Info("Não foi possível se conectar com a balança",
                                "Problema na comunicação");

                    return;
                }

                var message = afericaoModel.PrettyMessage;

                // The reading's text is put on the clipboard before the success dialog is shown,
                // so the user can paste it afterwards.
                CopiarTextoParaAreaDeTransferencia(message);

                Dialog.Success(message,
                               "Comunicação realizada com sucesso!");
            }
        }

        private bool PodeSalvar()
        {
            // A null Item, not loaded, disables saving like one with errors.
            return !Busy && Item?.HasErrors == false;
        }

        private bool PodeObterPesoAtual()
        {
            return !Busy && Item?.HasErrors == false;
        }

        private static void CopiarTextoParaAreaDeTransferencia(string message)
        {
            try
            {
                Clipboard.SetText(message);
            }
            catch (Exception exception)
            {
                // A clipboard failure is only written to the console, so the dialog that follows
                // still appears.
                Console.WriteLine(exception);
            }
        }
    }
}
