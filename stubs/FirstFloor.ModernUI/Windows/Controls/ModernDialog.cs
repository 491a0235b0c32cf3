/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): a dialog window with a title, content and a row of buttons
 * (Buttons; a Close button by default). The standard buttons set MessageBoxResult and close the dialog; ShowMessage shows a text with the buttons of a MessageBoxButton and returns the choice.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernDialog : Window
    {
        public static readonly DependencyProperty ButtonsProperty = DependencyProperty.Register(
            nameof(Buttons), typeof(IEnumerable<Button>), typeof(ModernDialog));

        private Button _okButton, _cancelButton, _yesButton, _noButton, _closeButton;

        static ModernDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ModernDialog), new FrameworkPropertyMetadata(typeof(ModernDialog)));
        }

        public ModernDialog()
        {
            SetCurrentValue(ButtonsProperty, new[] { CloseButton });
        }

        public IEnumerable<Button> Buttons
        {
            get { return (IEnumerable<Button>) GetValue(ButtonsProperty); }
            set { SetValue(ButtonsProperty, value); }
        }

        public MessageBoxResult MessageBoxResult { get; private set; } = MessageBoxResult.None;

        public Button OkButton => _okButton ?? (_okButton = NovoBotao("OK", MessageBoxResult.OK, true, false));

        public Button CancelButton => _cancelButton ?? (_cancelButton = NovoBotao("Cancelar", MessageBoxResult.Cancel, false, true));

        public Button YesButton => _yesButton ?? (_yesButton = NovoBotao("Sim", MessageBoxResult.Yes, true, false));

        public Button NoButton => _noButton ?? (_noButton = NovoBotao("Não", MessageBoxResult.No, false, true));

        public Button CloseButton => _closeButton ?? (_closeButton = NovoBotao("Fechar", MessageBoxResult.None, true, true));

        private Button NovoBotao(string texto, MessageBoxResult resultado, bool isDefault, bool isCancel)
        {
            var button = new Button { Content = texto, IsDefault = isDefault, IsCancel = isCancel, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0) };
            button.Click += (s, e) =>
            {
                MessageBoxResult = resultado;
                Close();
            };
            return button;
        }

        public static MessageBoxResult ShowMessage(string text, string title, MessageBoxButton button, Window owner = null)
        {
            // In this stub the message is shown as plain text in a wrapping TextBlock, whereas
            // ModernUI renders it as BBCode.
            var dialog = new ModernDialog
            {
                Title = title,
                Content = new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 560 },
                MinHeight = 0,
                MinWidth = 0
            };

            if (owner == null && Application.Current?.MainWindow != null && Application.Current.MainWindow.IsVisible)
                owner = Application.Current.MainWindow;
            if (owner != null)
                dialog.Owner = owner;
            else
                dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            switch (button)
            {
                case MessageBoxButton.OK:
                    dialog.Buttons = new[] { dialog.OkButton };
                    break;
                case MessageBoxButton.OKCancel:
                    dialog.Buttons = new[] { dialog.OkButton, dialog.CancelButton };
                    break;
                case MessageBoxButton.YesNo:
                    dialog.Buttons = new[] { dialog.YesButton, dialog.NoButton };
                    break;
                case MessageBoxButton.YesNoCancel:
                    dialog.Buttons = new[] { dialog.YesButton, dialog.NoButton, dialog.CancelButton };
                    break;
            }

            dialog.ShowDialog();
            return dialog.MessageBoxResult;
        }
    }
}
