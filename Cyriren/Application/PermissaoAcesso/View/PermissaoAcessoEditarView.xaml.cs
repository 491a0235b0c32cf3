/*
 * Editor view for access-permission settings; its DataContext is set to a new
 * PermissaoAcessoEditarViewModel before InitializeComponent runs.
 */
namespace Cyriren.Application.PermissaoAcesso.View
{
    using System.Windows.Controls;
    using ViewModel;

    public partial class PermissaoAcessoEditarView : UserControl
    {
        public PermissaoAcessoEditarView()
        {
            DataContext = new PermissaoAcessoEditarViewModel();
            InitializeComponent();
        }
    }
}
