/*
 * Edits the receipt printer configuration. It loads the record on a background task and binds it
 * to the screen. Saving and test printing run through services resolved from a new container for
 * each operation. Busy is set before each task and cleared when the task ends, and the save and
 * print commands stay disabled while it is set or while validation reports errors. Changing the
 * printer model fills in the three character-count values, and the test print passes them with the
 * port to the print options. The port lists are fixed, and the installed printer list is reread
 * from the system on demand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dominio.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Entidades;
using Dominio.Cadastro.Impressora.Configuracao.Enum;
using Dominio.Cadastro.Impressora.Configuracao.Factory;
using Dominio.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.Cadastro.Impressora.Configuracao.Servicos;
using Dominio.Cadastro.Impressora.Configuracao.Validators;
using GalaSoft.MvvmLight.CommandWpf;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Legacy.PlainTextTable.Print.Print;
using Cyriren.Wpf.Dialogs;
using Cyriren.Wpf.Entity;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Impressora.Configuracao.ViewModel
{
    public class ConfiguracaoImpressoraEditarViewModel : BaseViewModel
    {
        private List<string> _impressoras;
        private ConfiguracaoImpressoraEntity _item;
        /// <summary>
        /// One validator instance is attached to whatever entity is assigned to Item, and
        /// PodeSalvar and PodeImprimir read its result through HasErrors.
        /// </summary>
        private readonly ConfiguracaoImpressoraEntityValidator _validator  = new ConfiguracaoImpressoraEntityValidator();

        public ConfiguracaoImpressoraEditarViewModel()
        {
            // Offers COM1 through COM30 and, on the next line, LPT1 through LPT30; Range(1, 30)
            // yields 1 to 30, so there is no COM0 or COM31.
            PortasSerial = Enumerable.Range(1, 30).Select(porta => $"COM{porta}").ToList();
            PortasParalela = Enumerable.Range(1, 30).Select(porta => $"LPT{porta}").ToList();
            AtualizarImpressoras();

            // Cancelar reuses the load, so it drops unsaved edits by reading the stored
            // configuration again.
            SalvarCommand = new RelayCommand(SalvarAsync, PodeSalvar);
            CancelarCommand = new RelayCommand(ObterImpressoraAsync);
            ImpressorasDoWindowsCommand = new RelayCommand(ImpressorasDoWindows);
            ImprimirCommand = new RelayCommand(ImprimirAsync, PodeImprimir);
            AtualizarImpressorasCommand = new RelayCommand(AtualizarImpressoras);
            ObterImpressoraAsync();
        }
        public RelayCommand SalvarCommand { get; }
        public RelayCommand CancelarCommand { get; }
        public RelayCommand ImpressorasDoWindowsCommand { get; }
        public RelayCommand ImprimirCommand { get; }
        public RelayCommand AtualizarImpressorasCommand { get; }
        public ConfiguracaoImpressoraEntity Item
        {
            get => _item;
            set
            {
                _item = value;
                value?.SetValidator(_validator);
                if (_item != null)
                {
                    // Removing the handler before adding it keeps a single subscription when the
                    // same instance is assigned twice, so one model change is not handled twice.
                    _item.PropertyChanged -= ItemPropertyChanged;
                    _item.PropertyChanged += ItemPropertyChanged;
                }
                OnPropertyChanged(nameof(Item));
            }
        }
        public List<string> PortasSerial { get; set; } 
        public List<string> PortasParalela { get; set; } 
        public List<string> Impressoras
        {
            get => _impressoras;
            set
            {
                _impressoras = value;
                OnPropertyChanged(nameof(Impressoras));
            }
        }

        private void ItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only model changes are handled. The handler is attached after a record is assigned,
            // so the counts stored with a loaded record are kept until the user picks another
            // model.
            if (Item == null || propertyChangedEventArgs.PropertyName != nameof(Item.ModeloImpressora))
            {
                return;
            }
            // Each case overwrites the small, medium and large character counts, and a model not
            // listed leaves the current values as they are; for example, choosing either model in
            // the second group sets 64, 48 and 24.
            switch (Item.ModeloImpressora)
            {
                case ModeloImpressora.EpsonItPo100100:
                case ModeloImpressora.EpsonItPo100200:
                case ModeloImpressora.EpsonItPo100300:
                    Item.QuantidadeCaracteresFontePequena = 67;
                    Item.QuantidadeCaracteresFonteMedia = 50;
                    Item.QuantidadeCaracteresFonteGrande = 25;
                    break;
                
                case ModeloImpressora.BematechMp202200:
                case ModeloImpressora.BixolonSrp350100:

                    Item.QuantidadeCaracteresFontePequena = 64;
                    Item.QuantidadeCaracteresFonteMedia = 48;
                    Item.QuantidadeCaracteresFonteGrande = 24;
                    break;
                
                case ModeloImpressora.BixolonSrp350200:
                    // This model gets the same count, 48, for both the small and the medium font.
                    Item.QuantidadeCaracteresFontePequena = 48;
                    Item.QuantidadeCaracteresFonteMedia = 48;
                    Item.QuantidadeCaracteresFonteGrande = 24;
                    break;
                
                case ModeloImpressora.DaruMntp76200:
                    Item.QuantidadeCaracteresFontePequena = 64;
                    Item.QuantidadeCaracteresFonteMedia = 48;
                    Item.QuantidadeCaracteresFonteGrande = 24;
                    break;
                
                case ModeloImpressora.ElginK50100:
                    Item.QuantidadeCaracteresFontePequena = 67;
                    Item.QuantidadeCaracteresFonteMedia = 50;
                    Item.QuantidadeCaracteresFonteGrande = 25;
                    break;
                
                case ModeloImpressora.HuyunV320100:
                    Item.QuantidadeCaracteresFontePequena = 67;
                    Item.QuantidadeCaracteresFonteMedia = 50;
                    Item.QuantidadeCaracteresFonteGrande = 25;
                    break;
            }
        }

        private void ObterImpressoraAsync()
        {
            Busy = true;
            // Busy is cleared when the load task ends, whether the load succeeded or threw; a
            // failure is shown on the UI thread.
            Task.Factory.StartNew(ObterImpressora).ContinueWith(completedTask =>
            {
                Busy = false;
                if (completedTask.Exception != null) Dialog.Exception(completedTask.Exception);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ObterImpressora()
        {
            // The repository comes from a new container that is disposed when the method returns,
            // and the fetched entity goes through the Item setter, which attaches the validator
            // and the model handler.
            using var container = AppContainerFactory.New();
            var repositorio = container.Resolve<IRepositorioConfiguracaoImpressora>();
            Item = repositorio.ObterConfiguracaoImpressora();
        }
        private void SalvarAsync()
        {
            Busy = true;
            // Item is captured when the task starts. The continuation runs on the current
            // synchronization context so the dialog can be shown, which requires this method to be
            // invoked from the UI thread.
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
        private static void Salvar(ConfiguracaoImpressoraEntity item)
        {
            // Commit is called on the unit of work from the same container as the service, and
            // only after Salvar returns; if the save throws, Commit is not reached.
            using var container = AppContainerFactory.New();
            var servico = container.Resolve<IServicoConfiguracaoImpressora>();
            servico.Salvar(item);
            container.Resolve<Legacy.UnitOfWork.IUnitOfWork>().Commit();
        }
        private static void ImpressorasDoWindows()
        {
            // Starts Control Panel from the system folder and asks it, by canonical name, to open
            // the Devices and Printers page.
            Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "control.exe"),
                "/name Microsoft.DevicesAndPrinters");
        }
        private void ImprimirAsync()
        {
            Busy = true;
            Task.Factory.StartNew(Imprimir).ContinueWith(completedTask =>
            {
                Busy = false;
                // An exception from Imprimir faults the task and arrives here as an
                // AggregateException, which is shown instead of the success message.
                if (completedTask.Exception == null)
                {
                    Dialog.Success("Impressão realizada com sucesso!", "Sucesso!");
                }
                else
                {
                    Dialog.Exception(completedTask.Exception);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        private void Imprimir()
        {
            // The test uses the current, possibly unsaved values on Item, so a model, port or
            // width can be tried before saving.
            using var container = AppContainerFactory.New();
            var configuracaoComanda = container.Resolve<IRepositorioConfiguracaoComanda>().ObterConfiguracaoComanda();
            // The service is chosen by model and communication type; the options carry the port
            // and the three counts, whether set by the model handler or typed in.
            var service = container.Resolve<IPrintServiceFactory>().PrintService(Item.ModeloImpressora, Item.TipoComunicacaoImpressora);
            var printOptions = new PrintOptions(Item.PortName, Item.QuantidadeCaracteresFontePequena, Item.QuantidadeCaracteresFonteMedia, Item.QuantidadeCaracteresFonteGrande);
            // Prints the test template from the domain resources with ModeloCodigo from the stored
            // comanda configuration; the last argument is null.
            var collection =
                new PrintCollection(printOptions, Dominio.Resources.ModelosComanda.TesteImpressao, configuracaoComanda.ModeloCodigo, null);
            service.Print(collection);
            // The cut is a separate call after printing, made only when the entity's cut flag is
            // set.
            if (Item.CortarPapelAoFinalDaImpressao)
            {
                service.Cut(Item.PortName);
            }
        }
        private void AtualizarImpressoras()
        {
            // Assigning through the setter raises PropertyChanged so the printer choices refresh;
            // the constructor also calls this once.
            Impressoras = PrinterHelper.InstalledPrinters();
        }
        private bool PodeSalvar()
        {
            // A null Item, not loaded, counts as having errors.
            return Busy == false && Item?.HasErrors == false;
        }

        private bool PodeImprimir()
        {
            // Same rule as PodeSalvar, so the validation errors that block saving also block a
            // test print.
            return Busy == false && Item?.HasErrors == false;
        }
    }
}
