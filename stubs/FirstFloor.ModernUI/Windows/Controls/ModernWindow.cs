/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): a window with title links, a two-level menu (groups, then
 * the links of the selected group) and a frame showing the page at ContentSource. Clicking a group opens its
 * first link; clicking a link (or a title link with a Source) navigates to it. The look is in Themes/Generic.xaml;
 * the "BlankWindow" style (Assets/ModernUI.xaml) shows only Content.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FirstFloor.ModernUI.Presentation;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernWindow : Window
    {
        public static readonly RoutedUICommand NavigateLink = new RoutedUICommand("Navegar", nameof(NavigateLink), typeof(ModernWindow));

        public static readonly RoutedUICommand SelectLinkGroup = new RoutedUICommand("Selecionar", nameof(SelectLinkGroup), typeof(ModernWindow));

        public static readonly DependencyProperty MenuLinkGroupsProperty = DependencyProperty.Register(
            nameof(MenuLinkGroups), typeof(LinkGroupCollection), typeof(ModernWindow),
            new PropertyMetadata(null, (d, e) => ((ModernWindow) d).SincronizarMenu()));

        public static readonly DependencyProperty TitleLinksProperty = DependencyProperty.Register(
            nameof(TitleLinks), typeof(LinkCollection), typeof(ModernWindow));

        public static readonly DependencyProperty ContentSourceProperty = DependencyProperty.Register(
            nameof(ContentSource), typeof(Uri), typeof(ModernWindow),
            new PropertyMetadata(null, (d, e) => ((ModernWindow) d).SincronizarMenu()));

        public static readonly DependencyProperty SelectedLinkGroupProperty = DependencyProperty.Register(
            nameof(SelectedLinkGroup), typeof(LinkGroup), typeof(ModernWindow));

        static ModernWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ModernWindow), new FrameworkPropertyMetadata(typeof(ModernWindow)));
        }

        public ModernWindow()
        {
            SetCurrentValue(MenuLinkGroupsProperty, new LinkGroupCollection());
            SetCurrentValue(TitleLinksProperty, new LinkCollection());

            CommandBindings.Add(new CommandBinding(NavigateLink, (s, e) =>
            {
                if (e.Parameter is Uri source)
                    ContentSource = source;
            }));

            CommandBindings.Add(new CommandBinding(SelectLinkGroup, (s, e) =>
            {
                if (!(e.Parameter is LinkGroup grupo))
                    return;

                SelectedLinkGroup = grupo;

                var primeiro = grupo.Links.FirstOrDefault(f => f.Source != null);
                if (primeiro != null)
                    ContentSource = primeiro.Source;
            }));
        }

        public LinkGroupCollection MenuLinkGroups
        {
            get { return (LinkGroupCollection) GetValue(MenuLinkGroupsProperty); }
            set { SetValue(MenuLinkGroupsProperty, value); }
        }

        public LinkCollection TitleLinks
        {
            get { return (LinkCollection) GetValue(TitleLinksProperty); }
            set { SetValue(TitleLinksProperty, value); }
        }

        public Uri ContentSource
        {
            get { return (Uri) GetValue(ContentSourceProperty); }
            set { SetValue(ContentSourceProperty, value); }
        }

        /// <summary>The group whose links the second menu row shows.</summary>
        public LinkGroup SelectedLinkGroup
        {
            get { return (LinkGroup) GetValue(SelectedLinkGroupProperty); }
            set { SetValue(SelectedLinkGroupProperty, value); }
        }

        /// <summary>
        /// Selects the group holding the shown page; a page outside the menu keeps the selected group if it is
        /// still in the menu.
        /// </summary>
        private void SincronizarMenu()
        {
            var grupos = MenuLinkGroups;
            if (grupos == null)
            {
                SelectedLinkGroup = null;
                return;
            }

            var grupo = grupos.FirstOrDefault(g => g.Links.Any(l => l.Source != null && l.Source == ContentSource));

            SelectedLinkGroup = grupo ?? (grupos.Contains(SelectedLinkGroup) ? SelectedLinkGroup : null);
        }
    }
}
