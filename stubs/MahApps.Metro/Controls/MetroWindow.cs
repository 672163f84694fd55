// Stand-in for MahApps.Metro (no NuGet version is served here): the window that shows the metro dialogs.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls.Dialogs")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// Empty here, unlike MahApps.Metro's window.
    /// </summary>
    public class MetroWindow : Window
    {
    }
}
