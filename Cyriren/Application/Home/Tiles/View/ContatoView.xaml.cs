/*
 * Shows the company contact details bound to the view itself and opens the company site on click.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dominio.Configuracoes.Empresa.Models;

namespace Cyriren.Application.Home.Tiles.View
{
    public partial class ContatoView : UserControl
    {
        #region Construtores

        /// <summary>
        /// The value is read once from ConfiguracaoEmpresaAtual when the view is created.
        /// </summary>
        public ConfiguracaoEmpresaModel Configuracao { get; set; } = ConfiguracaoEmpresaModel.ConfiguracaoEmpresaAtual;

        public ContatoView()
        {
            InitializeComponent();

            DataContext = this;
        }

        private void OnSiteClick(object sender, MouseButtonEventArgs e)
        {
            // The site address is handed to the shell, which opens it with the default handler.
            Process.Start(Configuracao.Site);
        }

        #endregion
    }
}
