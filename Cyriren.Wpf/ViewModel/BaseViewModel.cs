/*
 * Base of the program's view models: property-change notification and the Busy flag that the commands'
 * CanExecute read while work runs in the background.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Cyriren.Wpf.ViewModel
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private bool _busy;

        public bool Busy
        {
            get => _busy;
            set
            {
                _busy = value;
                OnPropertyChanged();
                AtualizarComandos();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Busy is also set from pool threads: the commands' CanExecute are asked again on the UI thread.
        /// </summary>
        private static void AtualizarComandos()
        {
            System.Windows.Application.Current?.Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));
        }
    }
}
