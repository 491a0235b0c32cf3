/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): a content control that shows the page at Source. Each
 * navigation builds the page anew; a page that fails to load shows the error text instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernFrame : ContentControl
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(Uri), typeof(ModernFrame), new PropertyMetadata(null, (d, e) => ((ModernFrame) d).Carregar()));

        public Uri Source
        {
            get { return (Uri) GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public DefaultContentLoader ContentLoader { get; set; } = new DefaultContentLoader();

        private void Carregar()
        {
            if (Source == null)
            {
                Content = null;
                return;
            }

            try
            {
                Content = ContentLoader.LoadContent(Source);
            }
            catch (Exception e)
            {
                Content = new TextBlock { Text = $"{Source}: {e.GetBaseException().Message}", TextWrapping = TextWrapping.Wrap, Margin = new Thickness(16) };
            }
        }
    }
}
