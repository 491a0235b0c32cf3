/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): applies the accent colour and the font size to the
 * application's resources ("AccentColor", "Accent", "DefaultFontSize", "FixedFontSize"), which the
 * stand-in's templates read as dynamic resources.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace FirstFloor.ModernUI.Presentation
{
    /// <summary>
    /// Stores the accent colour and font-size choice as application resources, then raises
    /// PropertyChanged; getters read those resources back, giving SteelBlue or Large when entries
    /// are missing.
    /// </summary>
    public enum FontSize
    {
        Large,
        Small
    }

    public class AppearanceManager : INotifyPropertyChanged
    {
        public static AppearanceManager Current { get; } = new AppearanceManager();

        private static ResourceDictionary Resources => Application.Current.Resources;

        public Color AccentColor
        {
            get { return Resources["AccentColor"] is Color color ? color : Colors.SteelBlue; }
            set
            {
                Resources["AccentColor"] = value;
                Resources["Accent"] = new SolidColorBrush(value);
                OnPropertyChanged();
            }
        }

        public FontSize FontSize
        {
            get { return Resources["DefaultFontSize"] is double size && size <= 12d ? FontSize.Small : FontSize.Large; }
            set
            {
                Resources["DefaultFontSize"] = value == FontSize.Small ? 12d : 13d;
                Resources["FixedFontSize"] = value == FontSize.Small ? 12d : 13.333;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
