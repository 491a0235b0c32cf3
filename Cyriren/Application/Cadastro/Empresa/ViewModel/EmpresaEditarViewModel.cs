/*
 * Loads the single company record, lets staff edit it and saves it back. Entering a valid postal
 * code starts an address lookup on a worker thread that fills in city, state, street and district,
 * then raises CepLocalizadoComSucessoEvent on the context that started the lookup. A logo for
 * order slips can be picked from disk, subject to limits on file size and pixel size. It is kept
 * as raw bytes on the entity, with a frozen bitmap preview alongside. Cancel reloads the record,
 * which drops unsaved edits.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Empresa.Repositorios;
using Dominio.Cadastro.Empresa.Servicos;
using Dominio.Cadastro.Empresa.Validators;
using Dominio.Cadastro.Endereco.Servicos;
using GalaSoft.MvvmLight.CommandWpf;
using Microsoft.Win32;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.CEP;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.ViewModel;
using static System.String;

namespace Cyriren.Application.Cadastro.Empresa.ViewModel
{
    public class EmpresaEditarViewModel : BaseViewModel
    {
        /// <summary>
        /// 1048576 bytes is 1024 x 1024, the 1 MB given in the size message.
        /// </summary>
        private const int TamanhoMaximoLogoBytes = 1048576;
        /// <summary>
        /// The same limit applies to both width and height.
        /// </summary>
        private const int DimensaoMaximaLogoPixels = 600;
        private EmpresaEntity _item;
        private ImageSource _logoPreview;
        private readonly EmpresaEntityValidator _validator = new EmpresaEntityValidator();

        public EmpresaEditarViewModel()
        {
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(ObterEmpresaAsync);
            SelecionarLogoCommand = new RelayCommand(SelecionarLogo, () => !Busy);
            RemoverLogoCommand = new RelayCommand(RemoverLogo, () => !Busy && PossuiLogo);
            ObterEmpresaAsync();
        }

        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; set; }
        public RelayCommand SelecionarLogoCommand { get; }
        public RelayCommand RemoverLogoCommand { get; }

        public ImageSource LogoPreview
        {
            get => _logoPreview;
            private set
            {
                _logoPreview = value;
                OnPropertyChanged(nameof(LogoPreview));
                OnPropertyChanged(nameof(PossuiLogo));
                // The remove command depends on PossuiLogo, so its enabled state is refreshed
                // whenever the preview changes.
                RemoverLogoCommand.RaiseCanExecuteChanged();
            }
        }

        public bool PossuiLogo => LogoPreview != null;

        public EmpresaEntity Item
        {
            get => _item;
            set
            {
                _item = value;

                if (value != null)
                {
                    value.SetValidator(_validator);
                    // Removing the handler before adding it keeps it from being attached twice
                    // when the same entity is assigned again.
                    value.PropertyChanged -= ItemPropertyChanged;
                    value.PropertyChanged += ItemPropertyChanged;
                }

                // The preview is rebuilt from the stored bytes on every assignment, so a reload or
                // cancel shows the saved logo again.
                LogoPreview = CriarPreview(value?.LogoComanda);

                OnPropertyChanged(nameof(Item));
            }
        }

        public event EventHandler CepLocalizadoComSucessoEvent;

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Cep changes start a lookup, so the address fields that BuscarCep writes do not
            // trigger another one.
            if (e.PropertyName == nameof(EmpresaEntity.Cep))
            {
                BuscarCepAsync(Item.Cep);
            }
        }

        private void BuscarCepAsync(string cep)
        {
            // The continuation runs on the synchronization context captured here, so the view's
            // handler can move keyboard focus.
            Task.Factory.StartNew(() => BuscarCep(cep))
                .ContinueWith(completedTask =>
                              {
                                  // True means an address was found and copied. False does
                                  // nothing, and focus stays where it was.
                                  if (completedTask.Result)
                                  {
                                      CepLocalizadoComSucessoEvent?.Invoke(this, null);
                                  }
                              }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool BuscarCep(string cep)
        {
            // Empty or malformed codes stop before any lookup, so a partly typed code does not
            // trigger a query.
            if (IsNullOrEmpty(cep) || !CepHelper.IsValid(cep)) return false;

            var endereco = ServicoBuscaEndereco.ConsultarEndereco(cep);

            if (endereco == null) return false;

            // Only these four fields are overwritten, and the number is left for the user, who
            // gets focus there next.
            Item.Cidade = endereco.Cidade;
            Item.Estado = endereco.Estado;
            Item.Endereco = endereco.Endereco;
            Item.Bairro = endereco.Bairro;
            return true;
        }

        private void ObterEmpresaAsync()
        {
            Busy = true;
            // Busy goes back to false whether or not the load succeeded; a failure is shown.
            Task.Factory.StartNew(ObterEmpresa)
                .ContinueWith(completedTask =>
                              {
                                  Busy = false;
                                  if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
                              }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterEmpresa()
        {
            using var container = AppContainerFactory.New();
            var repositorioEmpresa = container.Resolve<IRepositorioEmpresa>();
            Item = repositorioEmpresa.ObterEmpresa();
        }

        private void SalvarAsync()
        {
            Busy = true;
            // The success message, or the save's error, is shown on the captured context once the
            // save task ends.
            Task.Factory.StartNew(() => { Salvar(Item); })
                .ContinueWith(completedTask =>
                              {
                                  Busy = false;
                                  if (completedTask.Exception == null)
                                      Dialog.Success("Os dados foram atualizados com sucesso!", "Sucesso!");
                                  else
                                      Dialog.Exception(completedTask.Exception);
                              }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private static void Salvar(EmpresaEntity item)
        {
            using var container = AppContainerFactory.New();
            var servicoEmpresa = container.Resolve<IServicoEmpresa>();
            servicoEmpresa.Salvar(item);

            var unitOfWorkPdv = container.Resolve<Legacy.UnitOfWork.IUnitOfWork>();
            unitOfWorkPdv.Commit();
        }

        private bool PodeSalvar()
        {
            // Same rule as the phrase form: allowed when idle, and a null Item is not treated as
            // having errors.
            return !Busy && Item?.HasErrors != true;
        }

        private void SelecionarLogo()
        {
            var openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Filter = "Imagens (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp",
                InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures)
            };

            if (!openFileDialog.ShowDialog().GetValueOrDefault()) return;

            var fileInfo = new FileInfo(openFileDialog.FileName);
            // The size is read from file metadata before the file is read, so an oversized file is
            // never loaded.
            if (fileInfo.Length > TamanhoMaximoLogoBytes)
            {
                Dialog.Info("O logo deve ter no máximo 1 MB. Escolha uma imagem menor.", "Logo muito grande");
                return;
            }

            try
            {
                var bytes = File.ReadAllBytes(fileInfo.FullName);
                // Decoding here proves the file is an image and supplies the dimensions checked
                // below.
                var preview = CriarPreview(bytes);

                // CriarPreview returns null only for empty bytes, and the throw sends an empty
                // file to the same invalid-image message.
                if (preview == null) throw new InvalidDataException();

                // The cast holds because CriarPreview always builds a BitmapImage, which is a
                // BitmapSource.
                var bitmap = (BitmapSource)preview;
                // Example: an 800 x 400 image is rejected because its width is over 600, and a 600
                // x 600 image passes.
                if (bitmap.PixelWidth > DimensaoMaximaLogoPixels ||
                    bitmap.PixelHeight > DimensaoMaximaLogoPixels)
                {
                    Dialog.Info($"O logo deve ter no máximo {DimensaoMaximaLogoPixels} x {DimensaoMaximaLogoPixels} pixels. Redimensione a imagem e tente novamente.",
                                "Dimensões muito grandes");
                    return;
                }

                // The bytes are stored only after every check passes, so a rejected file leaves
                // the current logo and preview as they were.
                Item.LogoComanda = bytes;
                LogoPreview = preview;
            }
            catch (Exception)
            {
                Dialog.Info("Não foi possível abrir a imagem. Escolha um arquivo PNG, JPG ou BMP válido.",
                            "Imagem inválida");
            }
        }

        private void RemoverLogo()
        {
            // With the bytes set to null the logo is removed at the next save, and clearing the
            // preview disables the remove command.
            Item.LogoComanda = null;
            LogoPreview = null;
        }

        private static ImageSource CriarPreview(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;

            using var stream = new MemoryStream(bytes);
            var imagem = new BitmapImage();
            imagem.BeginInit();
            // OnLoad reads the whole image during EndInit, so the stream can be disposed when this
            // method returns.
            imagem.CacheOption = BitmapCacheOption.OnLoad;
            imagem.StreamSource = stream;
            imagem.EndInit();
            // Freezing lets the image be used from threads other than the one that created it.
            // This matters because Item, and with it the preview, can be set from the worker
            // thread in ObterEmpresa.
            imagem.Freeze();
            return imagem;
        }
    }
}
