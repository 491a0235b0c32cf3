/*
 * Menu page that opens the weighing terminal. Each time the page is shown it creates a
 * TerminalViewModel, picks the Terminal0xView of the stored ModeloTerminal and opens it in a
 * TerminalWindow, framed or full screen as ModoJanela says. Closing that window disposes the view
 * model, which stops the scale polling.
 */
using System.Windows;
using System.Windows.Controls;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Cyriren.Application.Operacional.Terminal.View.Modelos;
using Cyriren.Application.Operacional.Terminal.ViewModel;
using Cyriren.Application.Operacional.Terminal.Windows;

namespace Cyriren.Application.Operacional.Terminal.View
{
    public partial class TerminalView : UserControl
    {
        public TerminalView()
        {
            InitializeComponent();
            Loaded += (sender, args) => AbrirTerminal();
        }

        private static void AbrirTerminal()
        {
            var viewModel = new TerminalViewModel();
            var configuracao = viewModel.ConfiguracaoTerminal;
            var view = CriarView(configuracao.ModeloTerminal, viewModel);
            TerminalWindow.ShowDialog(view, configuracao.ModoJanela);
            var window = Window.GetWindow(view);
            if (window != null)
                window.Closed += (sender, args) => viewModel.Dispose();
        }

        /// <summary>
        /// Only models 02, 03 and 05 have a form of their own; every other model opens Terminal02View.
        /// </summary>
        private static UserControl CriarView(ModeloTerminal modeloTerminal, TerminalViewModel viewModel)
        {
            switch (modeloTerminal)
            {
                case ModeloTerminal.Terminal03:
                    return new Terminal03View(viewModel);
                case ModeloTerminal.Terminal05:
                    return new Terminal05View(viewModel);
                default:
                    return new Terminal02View(viewModel);
            }
        }
    }
}
