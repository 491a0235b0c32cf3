/*
 * Stand-in for ModernUI.WPF (FirstFloor.ModernUI): XAML namespace and theme lookup of the stand-in assembly.
 */
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Presentation")]
[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Windows.Controls")]
[assembly: XmlnsPrefix("http://firstfloorsoftware.com/ModernUI", "mui")]
