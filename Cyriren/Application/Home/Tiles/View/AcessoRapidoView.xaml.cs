/*
 * Code-behind for quick-access tiles that open Device Manager, Devices and Printers and the
 * application folder on double-click.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyriren.Application.Home.Tiles.View
{
    public partial class AcessoRapidoView : UserControl
    {
        #region Construtores

        public AcessoRapidoView()
        {
            InitializeComponent();

            DataContext = this;
        }

        #endregion

        #region Eventos - Acesso Rapido

        private void GerenciadorDeDispositivosDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Process.Start passes the .msc name to the shell, which opens it as a management
            // console.
            Process.Start(@"devmgmt.msc");
        }

        private void ImpressorasDoWindowsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // control.exe is taken from the system folder, and the /name argument selects the
            // Devices and Printers page.
            Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "control.exe"),
                "/name Microsoft.DevicesAndPrinters");
        }

        private void PastaDoSistemaDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Passing the base directory opens the application's own folder in the shell.
            Process.Start(AppDomain.CurrentDomain.BaseDirectory);
        }

        #endregion
    }
}
