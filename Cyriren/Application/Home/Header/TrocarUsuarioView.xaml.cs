/*
 * Title link "Trocar usuário": the password typed is checked against the stored access permission; the profile
 * it opens filters the menu and title links (MainWindow.AplicarPermissaoAcesso) and the main window goes back to
 * the home page. A wrong password changes nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cyriren.Application.Home.Header.Models;
using Cyriren.DependencyInjection;
using Cyriren.Helpers;
using Cyriren.Windows;
using Cyriren.Wpf.Dialogs;
using Dominio.PermissaoAcesso.Models;
using Dominio.PermissaoAcesso.Repositorios;

namespace Cyriren.Application.Home.Header
{
    public partial class TrocarUsuarioView : UserControl
    {
        public TrocarUsuarioView()
        {
            InitializeComponent();

            Loaded += (sender, args) => Senha.Focus();
        }

        private void EntrarClick(object sender, RoutedEventArgs e)
        {
            PermissaoAcessoModel permissaoAcesso;

            using (var container = AppContainerFactory.New())
                permissaoAcesso = container.Resolve<IRepositorioPermissaoAcesso>().ObterPermissaoAcesso();

            var perfil = TrocarUsuarioModel.Autenticar(permissaoAcesso, Senha.Password);
            Senha.Clear();

            if (perfil == null)
            {
                Dialog.Info("Senha inválida.", "Trocar usuário");
                return;
            }

            var mainWindow = (MainWindow) System.Windows.Application.Current.MainWindow;
            mainWindow.AplicarPermissaoAcesso(perfil.Value);
            mainWindow.ContentSource = new Uri("/Pages/Home.xaml", UriKind.Relative);
        }
    }
}
