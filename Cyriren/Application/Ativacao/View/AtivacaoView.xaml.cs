/*
 * Code-behind for the activation screen: it sets the view model and opens the company site when
 * the user clicks the site element.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using Dominio.Configuracoes.Empresa.Models;
using Cyriren.Application.Ativacao.ViewModel;

namespace Cyriren.Application.Ativacao.View
{
    public partial class AtivacaoView : UserControl
    {
        public AtivacaoView()
        {
            DataContext = new AtivacaoViewModel();
            InitializeComponent();
        }

        /// <summary>
        /// Filled once from ConfiguracaoEmpresaModel.ConfiguracaoEmpresaAtual when the view is
        /// constructed; changes made to the current configuration afterwards are not picked up.
        /// </summary>
        public ConfiguracaoEmpresaModel Configuracao { get; set; } = ConfiguracaoEmpresaModel.ConfiguracaoEmpresaAtual;

        private void OnSiteClick(object sender,
                                 MouseButtonEventArgs e)
        {
            // The site string goes to the Windows shell, which opens it with the default handler
            // for that kind of address, such as the web browser for a URL.
            Process.Start(Configuracao.Site);
        }
    }
}
