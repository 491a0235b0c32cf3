/*
 * Builds the company edit view and its view model. When a postal code lookup fills in the address,
 * it moves focus to the street number box with its text selected for typing.
 */
using System;
using System.Windows.Controls;
using Cyriren.Application.Cadastro.Empresa.ViewModel;

namespace Cyriren.Application.Cadastro.Empresa.View
{
    /// <summary>
    ///     Interaction logic for EmpresaEditarView.xaml
    /// </summary>
    public partial class EmpresaEditarView : UserControl
    {
        public EmpresaEditarView()
        {
            var viewModel = new EmpresaEditarViewModel();
            viewModel.CepLocalizadoComSucessoEvent += CepLocalizadoComSucessoEvent;
            // DataContext is set before InitializeComponent, so the XAML bindings find the view
            // model as they load.
            DataContext = viewModel;

            InitializeComponent();
        }

        private void CepLocalizadoComSucessoEvent(object sender, EventArgs e)
        {
            EnderecoNumero.Focus();
            EnderecoNumero.SelectAll();
        }
    }
}
