/*
 * Shows a user control in its own window in place of the main window, which stays hidden while it
 * is open. Closing it brings the main window back, navigated to the first link of its second menu
 * group.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FirstFloor.ModernUI.Windows.Controls;

namespace Cyriren.Application.Operacional.Terminal.Windows {
    public partial class TerminalWindow {
        public TerminalWindow(UserControl view) {
            InitializeComponent();
            ContentControl.Content = view;

            // A null main window casts to null and is handled below.
            var mainWindow = (ModernWindow) System.Windows.Application.Current.MainWindow;
            // Without a main window nothing is hidden and no close handler is attached.
            if (mainWindow == null)
                return;

            mainWindow.Visibility = Visibility.Hidden;
            Closed += (sender, args) => {
                var menu = mainWindow.MenuLinkGroups;
                // The main window navigates and becomes visible again only when a second menu
                // group with at least one link exists.
                if (menu.Count <= 1)
                    return;

                var links = menu[1].Links;
                if (links.Count == 0)
                    return;

                mainWindow.ContentSource = links[0].Source;
                mainWindow.Visibility = Visibility.Visible;
            };
        }

        /// <summary>
        /// Show is used, so this returns at once and does not block the caller.
        /// </summary>
        public static void ShowDialog(UserControl view, bool windowsMode) {
            var window = new TerminalWindow(view);
            
            // Outside windows mode the window is borderless and the X button is its only close
            // control. In windows mode the normal title bar is kept and the X is hidden.
            if (!windowsMode)
                window.WindowStyle = WindowStyle.None;
            else
                window.Actions.Visibility = Visibility.Hidden;

            window.Show();
        }

        private void CloseButtonOnClick(object sender, RoutedEventArgs e) {
            Close();
        }
    }
}
