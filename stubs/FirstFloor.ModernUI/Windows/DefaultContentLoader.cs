/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): loads the page a link names (a compiled XAML page of the
 * application, by its relative Uri).
 */
using System;
using System.Windows;

namespace FirstFloor.ModernUI.Windows
{
    public class DefaultContentLoader
    {
        public virtual object LoadContent(Uri uri)
        {
            return Application.LoadComponent(uri);
        }
    }
}
