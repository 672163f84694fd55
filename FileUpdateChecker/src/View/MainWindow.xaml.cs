/*
 * Main window code-behind: after loading its XAML it binds a new MainWindowViewModel through
 * ViewBinder, so each window instance gets its own view model.
 */
using FileUpdateChecker.ViewModel;
using JalvazaMvvm2.View;
using MahApps.Metro.Controls;

namespace FileUpdateChecker.View
{
    /// <summary>
    /// メイン画面です（処理は MainWindowController）
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            this.InitializeComponent();
            ViewBinder.Bind(this, new MainWindowViewModel());
        }
    }
}
