/*
 * Lets the user pick the application's accent colour from a fixed palette or from a generated grid
 * of extra colours. Every assignment to CorAtual applies the colour to ModernUI's
 * AppearanceManager straight away and saves it as a parameter under the "aparencia-aplicacao" key.
 * The constructor first reads the stored colour, falling back to the company's default colour, and
 * assigns it. It then builds the two collections the view offers as choices.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Dominio.Configuracoes.Empresa.Models;
using Dominio.Parametro.Servicos;
using FirstFloor.ModernUI.Presentation;
using Cyriren.Helpers;
using Cyriren.Legacy.UnitOfWork;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Cadastro.Aparencia.ViewModel
{
    public class ConfiguracaoAparenciaViewModel : BaseViewModel
    {
        public Color CorAtual
        {
            get { return _corAtual; }
            // There is no equality check: assigning the same colour again still reapplies it,
            // writes it and commits.
            set
            {
                _corAtual = value;
                OnPropertyChanged(nameof(CorAtual));

                AppearanceManager.Current.AccentColor = CorAtual;

                // Each change opens its own container, and the write is persisted only by the
                // Commit in that same container.
                using (var container = DependencyInjection.AppContainerFactory.New())
                {
                    var servicoParametro = container.Resolve<IServicoParametro>();

                    servicoParametro.Salvar("aparencia-aplicacao", CorAtual, false);

                    var unitOfWork = container.Resolve<IUnitOfWork>();

                    unitOfWork.Commit();
                }
            }
        }

        public ObservableCollection<Color> Cores
        {
            get { return _cores; }
            set
            {
                _cores = value;
                OnPropertyChanged(nameof(Cores));
            }
        }

        public ObservableCollection<Color> CoresAdicionais
        {
            get { return _coresAdicionais; }
            set
            {
                _coresAdicionais = value;
                OnPropertyChanged(nameof(CoresAdicionais));
            }
        }

        private Color _corAtual;

        private ObservableCollection<Color> _cores;

        /// <summary>
        /// This collection is created with the field so that the constructor loop can call Add on
        /// it directly.
        /// </summary>
        private ObservableCollection<Color> _coresAdicionais = new ObservableCollection<Color>();

        public ConfiguracaoAparenciaViewModel()
        {
            using (var container = DependencyInjection.AppContainerFactory.New())
            {
                var servicoParametro = container.Resolve<IServicoParametro>();

                // Going through the setter means that opening the screen applies the stored colour
                // and also writes it back once.
                CorAtual = servicoParametro.ObterPorChave("aparencia-aplicacao", ConfiguracaoEmpresaModel.ConfiguracaoEmpresaAtual.CorPadrao);
            }

            Cores = new ObservableCollection<Color>
                    {
                        Color.FromRgb(0xa4, 0xc4, 0x00),
                        Color.FromRgb(0x60, 0xa9, 0x17),
                        Color.FromRgb(0x00, 0x8a, 0x00),
                        Color.FromRgb(0x00, 0xab, 0xa9),
                        Color.FromRgb(0x1b, 0xa1, 0xe2),
                        Color.FromRgb(0x00, 0x50, 0xef),
                        Color.FromRgb(0x6a, 0x00, 0xff),
                        Color.FromRgb(0xaa, 0x00, 0xff),
                        Color.FromRgb(0xf4, 0x72, 0xd0),
                        Color.FromRgb(0xd8, 0x00, 0x73),
                        Color.FromRgb(0xa2, 0x00, 0x25),
                        Color.FromRgb(0xe5, 0x14, 0x00),
                        Color.FromRgb(0xfa, 0x68, 0x00),
                        Color.FromRgb(0xf0, 0xa3, 0x0a),
                        Color.FromRgb(0xe3, 0xc8, 0x00),
                        Color.FromRgb(0x82, 0x5a, 0x2c),
                        Color.FromRgb(0x6d, 0x87, 0x64),
                        Color.FromRgb(0x64, 0x76, 0x87),
                        Color.FromRgb(0x76, 0x60, 0x8a),
                        Color.FromRgb(0x87, 0x79, 0x4e),
                    };

            // Each channel takes the values 1, 46, 91, 136, 181 and 226; the next step, 271, is
            // not below 0xff. That gives 6 × 6 × 6 = 216 generated colours, with the red channel
            // changing slowest and the blue channel fastest.
            for (int i = 0x01; i < 0xff; i += 45)
            {
                for (int j = 0x01; j < 0xff; j += 45)
                {
                    for (int k = 0x01; k < 0xff; k += 45)
                    {
                        CoresAdicionais.Add(Color.FromRgb((byte)i,
                                                          (byte)j,
                                                          (byte)k));
                    }
                }
            }
        }
    }
}
