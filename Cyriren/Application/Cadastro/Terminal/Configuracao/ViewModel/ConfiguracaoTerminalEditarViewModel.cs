/*
 * Edits the weighing terminal configuration: the voice choice and two optional custom sounds, one
 * for weighing and one for the end. Loading and saving set Busy, run a background task that
 * resolves services from a new container, and commit a unit of work after saving. Picking a custom
 * sound goes through a file dialog, an extension and size check, and a full read into bytes, which
 * are stored on the entity together with the file name. The play commands are enabled only when
 * the matching byte array has at least one byte, so their CanExecute is re-raised whenever Item or
 * a sound changes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.Cadastro.Terminal.Configuracao.Repositorios;
using Dominio.Cadastro.Terminal.Configuracao.Servicos;
using Dominio.Cadastro.Terminal.Configuracao.Validators;
using Dominio.Cadastro.Terminal.Terminal.Helpers;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.Legacy.UnitOfWork;
using Microsoft.Win32;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.Entity;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Terminal.Configuracao.ViewModel
{
    public class ConfiguracaoTerminalEditarViewModel : BaseViewModel
    {
        /// <summary>
        /// 20 × 1024 × 1024 = 20,971,520 bytes; a file of exactly that size is accepted, and one
        /// byte more is rejected.
        /// </summary>
        private const long TamanhoMaximoAudioBytes = 20 * 1024 * 1024;
        private ConfiguracaoTerminalEntity _item;
        private readonly ConfiguracaoTerminalEntityValidator _validator = new ConfiguracaoTerminalEntityValidator();

        public ConfiguracaoTerminalEditarViewModel()
        {
            // All commands must exist before the load starts, because the Item setter calls
            // RaiseCanExecuteChanged on the two play commands and would hit null otherwise.
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(ObterConfiguracaoTerminalAsync);
            ReproduzirAudioCommand = new RelayCommand(ReproduzirAudio);
            SelecionarAudioPesagemCommand = new RelayCommand(SelecionarAudioPesagem);
            ReproduzirAudioPesagemCustomizadoCommand = new RelayCommand(ReproduzirAudioPesagemCustomizado, PodeReproduzirAudioPesagemCustomizado);
            SelecionarAudioFinalCommand = new RelayCommand(SelecionarAudioFinal);
            ReproduzirAudioFinalCustomizadoCommand = new RelayCommand(ReproduzirAudioFinalCustomizado, PodeReproduzirAudioFinalCustomizado);

            ObterConfiguracaoTerminalAsync();
        }
        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }
        public RelayCommand ReproduzirAudioCommand { get; set; }
        public RelayCommand SelecionarAudioPesagemCommand { get; }
        public RelayCommand ReproduzirAudioPesagemCustomizadoCommand { get; }
        public RelayCommand SelecionarAudioFinalCommand { get; }
        public RelayCommand ReproduzirAudioFinalCustomizadoCommand { get; }
        public ConfiguracaoTerminalEntity Item
        {
            get => _item;
            set
            {
                _item = value;
                value?.SetValidator(_validator);
                OnPropertyChanged(nameof(Item));
                // A newly loaded record may already carry custom sounds, so the play buttons check
                // their state again here.
                ReproduzirAudioPesagemCustomizadoCommand.RaiseCanExecuteChanged();
                ReproduzirAudioFinalCustomizadoCommand.RaiseCanExecuteChanged();
            }
        }
        private void ObterConfiguracaoTerminalAsync()
        {
            Busy = true;
            // Busy is cleared when the load task ends, whether the load succeeded or threw; a
            // failure is shown on the UI thread.
            Task.Factory.StartNew(ObterConfiguracaoTerminal).ContinueWith(completedTask =>
            {
                Busy = false;
                if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void ObterConfiguracaoTerminal()
        {
            using var container = AppContainerFactory.New();
            var repositorio = container.Resolve<IRepositorioConfiguracaoTerminal>();
            Item = repositorio.ObterConfiguracaoTerminal();
        }
        private void SalvarAsync()
        {
            Busy = true;
            // Item is captured when the task starts. The dialog runs on the current
            // synchronization context, so this method must be called from the UI thread.
            Task.Factory.StartNew(() => Salvar(Item)).ContinueWith(
                completedTask =>
                {
                    Busy = false;
                    if (completedTask.Exception == null)
                        Dialog.Success("Os dados foram atualizados com sucesso!", "Sucesso!");
                    else
                        Dialog.Exception(completedTask.Exception);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private static void Salvar(ConfiguracaoTerminalEntity item)
        {
            // Commit runs only after Salvar returns, and the container and everything resolved
            // from it are disposed at the end.
            using var container = AppContainerFactory.New();
            var servico = container.Resolve<IServicoConfiguracaoTerminal>();
            servico.Salvar(item);
            container.Resolve<IUnitOfWork>().Commit();
        }
        private void ReproduzirAudio()
        {
            // Plays the test voice for the Voz currently selected, whether or not it has been
            // saved.
            AudioHelper.ReproduzirAudioTesteSync(Item.Voz);
        }
        private void SelecionarAudioPesagem()
        {
            // Null means the dialog was cancelled or the file was rejected; a rejecting check has
            // already told the user why.
            var arquivoAudio = SelecionarArquivoAudio();
            if (arquivoAudio == null)
            {
                return;
            }

            // Null means the read failed or the file was empty, and in both cases the entity keeps
            // its previous sound.
            var audios = LerArquivoAudio(arquivoAudio);
            if (audios == null)
            {
                return;
            }

            // The bytes and the name are set together so the name shown matches the sound just
            // loaded, and the play command is checked again because the array changed.
            Item.AudioPesagemCustomizado = audios;
            Item.NomeArquivoAudioPesagemCustomizado = arquivoAudio.Name;
            ReproduzirAudioPesagemCustomizadoCommand.RaiseCanExecuteChanged();
        }
        private void ReproduzirAudioPesagemCustomizado()
        {
            ReproduzirAudioCustomizado(Item.AudioPesagemCustomizado);
        }
        private void SelecionarAudioFinal()
        {
            // Same steps as the weighing sound, but writing to the final-sound properties and
            // refreshing the final-sound command.
            var arquivoAudio = SelecionarArquivoAudio();
            if (arquivoAudio == null)
            {
                return;
            }

            var audios = LerArquivoAudio(arquivoAudio);
            if (audios == null)
            {
                return;
            }

            Item.AudioFinalCustomizado = audios;
            Item.NomeArquivoAudioFinalCustomizado = arquivoAudio.Name;
            ReproduzirAudioFinalCustomizadoCommand.RaiseCanExecuteChanged();
        }
        private void ReproduzirAudioFinalCustomizado()
        {
            ReproduzirAudioCustomizado(Item.AudioFinalCustomizado);
        }
        private static FileInfo SelecionarArquivoAudio()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Arquivos de áudio (*.wav)|*.wav",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)
            };

            // ShowDialog returns bool?, so anything other than true, including a closed dialog,
            // counts as a cancel.
            if (openFileDialog.ShowDialog() != true)
            {
                return null;
            }

            var arquivoAudio = new FileInfo(openFileDialog.FileName);
            // The dialog filter does not stop another file name from being typed, so the extension
            // is checked again; case is ignored, so .WAV passes.
            if (!string.Equals(arquivoAudio.Extension, ".wav", StringComparison.OrdinalIgnoreCase))
            {
                Dialog.Info(
                    "Só é possível utilizar áudios no formato .wav. Se o seu arquivo estiver em outro formato, converta-o para .wav e faça o upload novamente.",
                    "Formato de áudio não suportado");
                return null;
            }

            // FileInfo.Length is the size in bytes and is compared against the 20,971,520-byte
            // limit above.
            if (arquivoAudio.Length > TamanhoMaximoAudioBytes)
            {
                Dialog.Info("O áudio deve ter no máximo 20 MB. Escolha um arquivo menor.", "Áudio muito grande");
                return null;
            }

            return arquivoAudio;
        }
        private static byte[] LerArquivoAudio(FileInfo arquivo)
        {
            try
            {
                // The whole file is read into memory, and the earlier size check keeps it to at
                // most 20,971,520 bytes.
                var audios = File.ReadAllBytes(arquivo.FullName);
                // A zero-length file falls through to the same message as a read error.
                if (audios.Length > 0)
                {
                    return audios;
                }
            }
            catch (Exception exception)
            {
                // Read errors are only written to the console; the user sees the message below.
                Console.WriteLine($"Erro ao ler o arquivo de áudio customizado: {exception}");
            }

            Dialog.Info("Não foi possível abrir o áudio selecionado. Escolha outro arquivo.", "Áudio inválido");
            return null;
        }
        private void ReproduzirAudioCustomizado(byte[] audio)
        {
            try
            {
                // Any exception from playback is caught here, so the command shows a message
                // instead of ending in an exception.
                AudioHelper.ReproduzirAudioCustomizado(audio);
            }
            catch (Exception exception)
            {
                Console.WriteLine($"Erro ao reproduzir o áudio customizado: {exception}");
                Dialog.Info(
                    "Não foi possível reproduzir o áudio selecionado. Verifique se o arquivo está no formato .wav.",
                    "Áudio inválido");
            }
        }
        private bool PodeSalvar()
        {
            return Busy == false && Item?.HasErrors != true;
        }
        private bool PodeReproduzirAudioPesagemCustomizado()
        {
            // With a null Item or a null array, the lifted comparison null > 0 is false; an empty
            // array gives 0 > 0, also false, so playing needs at least one byte.
            return Item?.AudioPesagemCustomizado?.Length > 0;
        }
        private bool PodeReproduzirAudioFinalCustomizado()
        {
            return Item?.AudioFinalCustomizado?.Length > 0;
        }
    }
}
