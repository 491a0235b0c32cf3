/*
 * The program's message dialogs (ModernUI dialogs): success, information, a yes/no question and an error.
 */
using System;
using System.Windows;
using FirstFloor.ModernUI.Windows.Controls;

namespace Cyriren.Wpf.Dialogs
{
    public static class Dialog
    {
        public static void Success(string message, string title)
        {
            // Shows the same dialog as Info; only the wording given by the caller differs.
            ModernDialog.ShowMessage(message, title, MessageBoxButton.OK);
        }

        public static void Info(string message, string title)
        {
            ModernDialog.ShowMessage(message, title, MessageBoxButton.OK);
        }

        public static MessageBoxResult Question(string message, string title)
        {
            return ModernDialog.ShowMessage(message, title, MessageBoxButton.YesNo);
        }

        public static void Exception(Exception exception)
        {
            // GetBaseException shows the innermost error, so a faulted task's AggregateException
            // displays the message of the exception that caused the fault.
            ModernDialog.ShowMessage(exception.GetBaseException().Message, "Erro", MessageBoxButton.OK);
        }
    }
}
