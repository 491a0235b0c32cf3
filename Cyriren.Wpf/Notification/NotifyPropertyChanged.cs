/*
 * Minimal base that raises PropertyChanged, taking the calling member's name when no property name
 * is given.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyriren.Wpf.Notification
{
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
