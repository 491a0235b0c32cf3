/*
 * Phrases screen: the list with its actions and, while one phrase is open, its edit form. It
 * creates its own view model and sets it as DataContext before InitializeComponent.
 */
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Frase.ViewModel;

namespace Cyriren.Application.Cadastro.Frase.View
{
    public partial class FraseView : UserControl
    {
        public FraseView()
        {
            DataContext = new FraseViewModel();
            InitializeComponent();
        }
    }
}
