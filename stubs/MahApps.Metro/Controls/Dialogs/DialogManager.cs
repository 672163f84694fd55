// Stand-in for MahApps.Metro (no NuGet version is served here): shows a dialog in a window owned by the MetroWindow,
// which stays disabled while the dialog is open.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace MahApps.Metro.Controls.Dialogs
{
    public static class DialogManager
    {
        /// <summary>
        /// Settings are ignored and the task is already complete on return, while MahApps shows the
        /// dialog inside the MetroWindow itself and applies the settings.
        /// </summary>
        public static Task ShowMetroDialogAsync(MetroWindow window, CustomDialog dialog, MetroDialogSettings settings = null)
        {
            Window host = new Window
            {
                Owner = window,
                Content = dialog,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false
            };
            host.SetBinding(Window.TitleProperty, new Binding(nameof(CustomDialog.Title)) { Source = dialog });
            host.Closed += (sender, args) => window.IsEnabled = true;
            window.IsEnabled = false;
            host.Show();
            return Task.CompletedTask;
        }

        public static Task HideMetroDialogAsync(MetroWindow window, CustomDialog dialog, MetroDialogSettings settings = null)
        {
            Window host = Window.GetWindow(dialog);
            host.Content = null;
            host.Close();
            return Task.CompletedTask;
        }

        public static async Task<ProgressDialogController> ShowProgressAsync(MetroWindow window, string title, string message, bool isCancelable = false, MetroDialogSettings settings = null)
        {
            ProgressDialogController controller = new ProgressDialogController(window, title, message, isCancelable);
            await ShowMetroDialogAsync(window, controller.Dialog, settings);
            return controller;
        }
    }
}
