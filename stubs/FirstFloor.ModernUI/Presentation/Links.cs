/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): the menu and title links a ModernWindow shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FirstFloor.ModernUI.Presentation
{
    /// <summary>Something shown by name in a menu.</summary>
    public abstract class Displayable : INotifyPropertyChanged
    {
        private string _displayName;

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A named link to a page (a compiled XAML Uri); without Source it is a plain label.</summary>
    public class Link : Displayable
    {
        private Uri _source;

        public Uri Source
        {
            get { return _source; }
            set { _source = value; OnPropertyChanged(); }
        }
    }

    /// <summary>A named group of links: one entry of the main menu.</summary>
    public class LinkGroup : Displayable
    {
        public LinkCollection Links { get; } = new LinkCollection();
    }

    public class LinkCollection : ObservableCollection<Link>
    {
        public LinkCollection()
        {
        }

        public LinkCollection(IEnumerable<Link> links) : base(links)
        {
        }
    }

    public class LinkGroupCollection : ObservableCollection<LinkGroup>
    {
    }
}
